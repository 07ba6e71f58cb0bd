/*
 * Shows the player's sell records in a grid of fixed slots, a page at a time, using the list in
 * gfc.class_srl. Slots are never created or destroyed here. delRecord blanks each slot, frees its
 * texture and hides it, and applyDataToRecord fills and shows only the slots that the pager asks
 * for. PageUtility.RecordGeneratorInStaticGrid decides which records are on the page, and reports
 * the page number back through refreshPageNum.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseSellRecordShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	public int page;
	/// <summary>
	/// The number of records per page given to the pager. It matches the slot count the grid needs.
	/// </summary>
	public int AvailableRecordQuan = 5;

	// Use this for initialization
	void Start ()
	{
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		targetPanel = gfc.SellRecordPanel;
		page = 1;
	}

	public void updateToPrev ()
	{
		// The page is not checked here. The pager's callback decides what is stored.
		updatePanel (page - 1);
	}

	public void updateToNext ()
	{
		updatePanel (page + 1);
	}
	
	public void updatePanel (int _page = 1)
	{
		page = _page;
		updatePanelProcess ();
	}

	private void updatePanelProcess ()
	{
		if (gfc.class_srl.getRecordListLength () > 0) {
			gfc.phm.showPanel (false, false, true, false, string.Empty);
			// Blanking runs up to its first yield before the pager starts, so slots left over from
			// the previous page are hidden first.
			StartCoroutine (this.delRecord ());

			StartCoroutine (PageUtility.RecordGeneratorInStaticGrid (
				targetPanel,
				applyDataToRecord,
				refreshPageNum,
				gfc.class_srl.getRecordListLength (),
				AvailableRecordQuan,
				page
			));

			gfc.phm.showPanel (false, false, false, false, string.Empty);
			gfc.phm.gotoPage (PageState.PAGE_OTHER_SELL_RECORDDETAIL, true);

		} else {
			// With no records, only the second flag and the no-record message are shown, and the
			// page is not changed.
			gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_sell_record_page_no_record"));
		}
	}

	private void applyDataToRecord (int CurrPageRecordStartWith, int i)
	{
		// The list index is the page's first record position plus the slot number i.
		SellRecord sr = gfc.class_srl.getRecordList (CurrPageRecordStartWith + i);
		// The image is loaded into slot i's texture asynchronously, under the duck folder, by
		// product image name.
		StartCoroutine (LoadWWWUtility.loadImg ("duck/" + sr.getProductImg (), targetPanel.transform.Find ("Scroll View/Grid/RecordSprite_" + i + "/Texture").GetComponent<UITexture> ()));
		// There are three lines: the product name, then weight and unit, a slash, the money unit
		// and the price, and then the sale time.
		targetPanel.transform.Find ("Scroll View/Grid/RecordSprite_" + i + "/Label").GetComponent<UILabel> ().text = sr.getProductName () + "\n" + sr.getSoldWeight () + LanguageSetting.getString ("DUCK_WEIGHT_UNIT") + "/" + LanguageSetting.getString ("DUCK_MONEY_UNIT") + sr.getSoldPrice () + "\n" + sr.getSoldTime ();
		targetPanel.transform.Find ("Scroll View/Grid/RecordSprite_" + i).gameObject.SetActive (true);
	}

	private void refreshPageNum (int _page)
	{
		page = _page;
	}

	public IEnumerator delRecord ()
	{
		Transform target = targetPanel.transform.Find ("Scroll View/Grid");
		for (int child = 0; child < target.childCount; child++) {
			target.GetChild (child).gameObject.transform.Find ("Label").GetComponent<UILabel> ().text = string.Empty;
			// The old texture is destroyed and then detached, so page changes do not leave loaded
			// images behind.
			Destroy (target.GetChild (child).gameObject.transform.Find ("Texture").GetComponent<UITexture> ().mainTexture);
			target.GetChild (child).gameObject.transform.Find ("Texture").GetComponent<UITexture> ().mainTexture = null;
			target.GetChild (child).gameObject.SetActive (false);
		}
		
		yield return null;
	}

}
