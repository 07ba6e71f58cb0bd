/*
 * Builds the record menu as a scrolling list of buttons in the other panel and sends each button
 * to an atlas, sell-record or ranking view. Start loads five localized captions into two arrays
 * built from the same keys, and getSetting picks one of them by Master.IS_CN_VERSION. updatePanel
 * clears the grid and has RecordGenerator create one row per caption, each set up by
 * applyDataToRecord. Clicks go to a handler on gfc.mpuba, with the row as the parameter.
 * applyActionToBtn turns a row position into one of five requests.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseRecordShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;
	public GameObject recordSeed;
	public GameObject targetPanel;
	/// <summary>
	/// The row height, in pixels, given to RecordGenerator. It is taller here than in the system
	/// menu.
	/// </summary>
	public int recordSeedHeight = 180;
	public int fadeAvailableQuan = 8;
	/// <summary>
	/// Saved in Start so every rebuild places the scroll view back at its starting position.
	/// </summary>
	public Vector2 ScrollViewOriginalPos;
	private string[] FieldNames;
	private string[] cn_FieldNames;
	private string[] zh_FieldNames;

	// Use this for initialization
	void Start ()
	{
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		targetPanel = gfc.OtherPanel;
		ScrollViewOriginalPos = targetPanel.transform.Find ("Scroll View").localPosition;
		zh_FieldNames = new string[] {
			LanguageSetting.getString ("main_page_record_page_btn_atlas"),
			LanguageSetting.getString ("main_page_record_page_btn_sell_record"),
			LanguageSetting.getString ("main_page_record_page_btn_rank_1"),
			LanguageSetting.getString ("main_page_record_page_btn_rank_2"),
			LanguageSetting.getString ("main_page_record_page_btn_rank_3")
		};
		cn_FieldNames = new string[] { 
			LanguageSetting.getString ("main_page_record_page_btn_atlas"),
			LanguageSetting.getString ("main_page_record_page_btn_sell_record"),
			LanguageSetting.getString ("main_page_record_page_btn_rank_1"),
			LanguageSetting.getString ("main_page_record_page_btn_rank_2"),
			LanguageSetting.getString ("main_page_record_page_btn_rank_3")
		};
		// Runs after both arrays are filled, so FieldNames is never null after Start.
		getSetting ();
	}

	private void getSetting ()
	{
		if (Master.IS_CN_VERSION) {
			FieldNames = cn_FieldNames;
		} else {
			FieldNames = zh_FieldNames;
		}
	}
	
	public void updatePanel ()
	{
		updatePanelProcess ();
	}

	private void updatePanelProcess ()
	{
		// The third flag is set around clearing and generating, and is cleared once both
		// coroutines reach their first yield.
		gfc.phm.showPanel (false, false, true, false, string.Empty);
		StartCoroutine (this.delRecord ());
		// An empty caption list skips generation but still changes the page.
		if (FieldNames.Length > 0) {
			StartCoroutine (
				gfc.phm.RecordGenerator (
					recordSeed,
					targetPanel,
					ScrollViewOriginalPos,
					FieldNames.Length,
					applyDataToRecord,
					true,
					fadeAvailableQuan,
					"bottom",
					recordSeedHeight,
					false,
					true,
					1,
					200
				)
			);
		}
		gfc.phm.showPanel (false, false, false, false, string.Empty);
		gfc.phm.gotoPage (PageState.PAGE_OTHER_RECORD, true);
	}

	private void applyDataToRecord (int index, GameObject record)
	{
		record.transform.Find ("Label").GetComponent<UILabel> ().text = FieldNames [index];
		// The row object is the delegate's first argument, so the shared handler knows which row
		// was clicked.
		EventDelegate eventTarget = new EventDelegate (gfc.mpuba, "OtherRecordPanelRecordBtnClick");
		eventTarget.parameters [0].obj = record;
		record.GetComponent<UIButton> ().onClick.Add (eventTarget);
	}

	public IEnumerator delRecord ()
	{
		Transform target = targetPanel.transform.Find ("Scroll View/Grid");
		// Rows are only marked for destruction, so childCount stays stable during this loop.
		for (int child = 0; child < target.childCount; child++) {
			Destroy (target.GetChild (child).gameObject);
		}

		yield return null;
	}

	public void applyActionToBtn (GameObject record, int index)
	{
		// Both branches map the same positions to the same requests, and positions outside 0 to 4
		// do nothing.
		if (!Master.IS_CN_VERSION) {
			switch (index) {
			case 0:
				requestAtlas ();
				break;
			case 1:
				requestSellRecord ();
				break;
			case 2:
				requestRankOwner ();
				break;
			case 3:
				requestRankSeller ();
				break;
			case 4:
				requestRankEachPet ();
				break;
			}
		} else {
			switch (index) {
			case 0:
				requestAtlas ();
				break;
			case 1:
				requestSellRecord ();
				break;
			case 2:
				requestRankOwner ();
				break;
			case 3:
				requestRankSeller ();
				break;
			case 4:
				requestRankEachPet ();
				break;
			}
		}
	}

	private void requestAtlas ()
	{
		// Opens the atlas at page 1.
		gfc.mpuas.updatePanel (1);
	}

	private void requestSellRecord ()
	{
		// Opens the sell records at page 1.
		gfc.mpusrs.updatePanel (1);
	}

	private void requestRankOwner ()
	{
		// reqList 0 with category 0 resolves to rank list index 0. The next two requests give 2
		// and 4 in the same way.
		gfc.mpuranks.updatePanel (0, 0);
	}

	private void requestRankSeller ()
	{
		gfc.mpuranks.updatePanel (1, 0);
	}

	private void requestRankEachPet ()
	{
		gfc.mpuranks.updatePanel (2, 0);
	}
}
