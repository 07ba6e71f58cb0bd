/*
 * Shows announcements or info messages one page at a time in the notice panel, using the flow
 * controller found on the GameFlowControl object. isNotice picks which PlayerData list is read,
 * and page picks the page within it. updatePanel stores both values and then rebuilds the panel.
 * Paging, filling records and the final page number are handed to
 * PageUtility.RecordGeneratorInStaticGrid, which calls back into applyDataToRecord and
 * refreshPageNum. Start must run first, because every other method uses gfc and targetPanel.
 */
using UnityEngine;

public class MainPageUseNoticePanelShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	/// <summary>
	/// The page within the chosen list. Start sets it to 1.
	/// </summary>
	public int page;
	/// <summary>
	/// The number of records per page given to the pager. Its default of 1 shows one message per
	/// page.
	/// </summary>
	public int AvailableRecordQuan = 1;
	/// <summary>
	/// True reads the announce list and false reads the info list. Start sets it to true.
	/// </summary>
	public bool isNotice;

	// Use this for initialization
	private void Start ()
	{
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		targetPanel = gfc.NoticePanel;
		page = 1;
		isNotice = true;
	}
	
	public void updateToPrev ()
	{
		// The page is not bounds-checked here, so from page 1 this asks for page 0. The value that
		// ends up stored comes back through refreshPageNum.
		this.updatePanel (isNotice, page - 1);
	}

	public void updateToNext ()
	{
		this.updatePanel (isNotice, page + 1);
	}

	/// <summary>
	/// If no page is given it is 1, so switching lists from outside starts at the first page.
	/// </summary>
	public void updatePanel (bool _isNotice, int _page = 1)
	{
		isNotice = _isNotice;
		page = _page;
		updatePanelProcess ();
	}

	private void updatePanelProcess ()
	{

		if (isNotice) {

			// You've got notice!!
			if (DataMaster.PlayerData.getAnnounceListLength () > 0) {

				// The third flag is set before the generator starts and cleared right after it.
				// StartCoroutine returns at the coroutine's first yield, so the clear comes after
				// only that first part has run.
				gfc.phm.showPanel (false, false, true, false, string.Empty);

				// prepare shared messages
				targetPanel.transform.Find ("TitleLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_notice_panel_notice_title_text");

				// CrossVersion 設計流程，使用隱藏的UIGrid生成替換的UIObj
				StartCoroutine (PageUtility.RecordGeneratorInStaticGrid (
					targetPanel,
					applyDataToRecord,
					refreshPageNum,
					DataMaster.PlayerData.getAnnounceListLength (),
					AvailableRecordQuan,
					page
				));

				gfc.phm.showPanel (false, false, false, false, string.Empty);
				gfc.phm.gotoPage (PageState.PAGE_OTHER_MEMBER_LIST_NOTICEDETAIL, true);

			} else {
				// With an empty list, only the second flag and the no-message text are shown, and
				// the page state is left as it is.
				gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_notice_panel_no_text"));
			}

		} else {

			// You've got information!!
			if (DataMaster.PlayerData.getInfoListLength () > 0) {

				gfc.phm.showPanel (false, false, true, false, string.Empty);

				// prepare shared messages
				targetPanel.transform.Find ("TitleLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_notice_panel_info_title_text");

				// CrossVersion 設計流程，使用隱藏的UIGrid生成替換的UIObj
				StartCoroutine (PageUtility.RecordGeneratorInStaticGrid (
					targetPanel,
					applyDataToRecord,
					refreshPageNum,
					DataMaster.PlayerData.getInfoListLength (),
					AvailableRecordQuan,
					page
				));
		
				gfc.phm.showPanel (false, false, false, false, string.Empty);
				gfc.phm.gotoPage (PageState.PAGE_OTHER_MEMBER_LIST_NOTICEDETAIL, true);

			} else {
				gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_notice_panel_no_text"));
			}
		}
	}

	private void applyDataToRecord (int CurrPageRecordStartWith, int i)
	{
		if (isNotice) {
			// The list index is the page's first record position plus the slot offset i.
			targetPanel.transform.Find ("Scroll View/Grid/Label").GetComponent<UILabel> ().text = DataMaster.PlayerData.getAnnounceList (CurrPageRecordStartWith + i);
		} else {
			targetPanel.transform.Find ("Scroll View/Grid/Label").GetComponent<UILabel> ().text = DataMaster.PlayerData.getInfoList (CurrPageRecordStartWith + i);
		}
		// The scroll view is reset so each newly shown message starts at its top.
		targetPanel.transform.Find ("Scroll View").GetComponent<UIScrollView> ().ResetPosition ();
	}

	private void refreshPageNum (int _page)
	{
		// This is the callback given to the pager. Whatever page number it passes in replaces
		// page.
		page = _page;
	}
}
