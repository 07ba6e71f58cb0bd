/*
 * Fills the rank panel with one ranking list taken from gfc.class_rrs. reqList and category
 * together choose which list is used. updatePanel stores them and then runs a rebuild. The rebuild
 * starts two coroutines: one blanks the three column labels, and the other fills them. Rows are
 * not separate objects. Each column is a single multi-line NGUI label, with one line per record
 * and colour tags around each line. toggleBtnOn shows the your-rank and top-100 buttons only for
 * the first six list indices; otherwise it shows a footer instead.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseRankShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	public int reqList;
	public int category;
	/// <summary>
	/// This field is not read by the shown code; rows are not split into pages.
	/// </summary>
	public int AvailableRecordQuan = 5;

	// Use this for initialization
	void Start ()
	{
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		targetPanel = gfc.RankPanel;
		reqList = 0;
		category = 0;
	}
	
	public void updatePanel (int _reqList = 0, int _category = 0)
	{	
		// With the defaults, a call with no arguments shows list index 0.
		reqList = _reqList;
		category = _category;
		updatePanelProcess ();
	}

	private void updatePanelProcess ()
	{
		gfc.phm.showPanel (false, false, true, false, string.Empty);
		// Both coroutines set text before their first yield, and the fill starts second, so its
		// text is what remains. One frame later, both resize colliders and reset the scroll view.
		StartCoroutine (this.delRecord ());
		StartCoroutine (this.applyDataToRecord ());
		gfc.phm.showPanel (false, false, false, false, string.Empty);
		gfc.phm.gotoPage ((int)MainPageUseMainFlow.pageState.rankowner, true);
	}

	private IEnumerator applyDataToRecord ()
	{
		string NumLabel = string.Empty;
		string NameLabel = string.Empty;
		string RecordLabel = string.Empty;
		// Besides returning the index, this also writes the description label.
		int finalRequestListIndex = findOutFinalRequestListIndex ();
		RankRecordList curRRL = gfc.class_rrs.getRankList (finalRequestListIndex);

		for (int i = 0; i < curRRL.getRecordListLength (); i++) {
			// The player's own row is tagged [ff0000] and all other rows [000000]. Each line ends
			// with [-], so the colour stops at that line.
			if (StringUtility.StringToBool (curRRL.getRecordList (i).getRecordIsMySelf ())) {
				NumLabel += "[ff0000]";
				NameLabel += "[ff0000]";
				RecordLabel += "[ff0000]";
			} else {
				NumLabel += "[000000]";
				NameLabel += "[000000]";
				RecordLabel += "[000000]";
			}
			// Rank, name and record columns each get one line per record in the same order, so the
			// lines line up across the three labels.
			NumLabel = NumLabel + LanguageSetting.getString ("main_page_rank_page_rank_text_before") + curRRL.getRecordList (i).getRecordRankPos () + LanguageSetting.getString ("main_page_rank_page_rank_text_after") + "[-]\n";
			NameLabel = NameLabel + curRRL.getRecordList (i).getRecordPlayerName () + "[-]\n";
			RecordLabel = RecordLabel + curRRL.getRecordList (i).getRecordData () + "[-]\n";
		}

		targetPanel.transform.Find ("TitleLabel").GetComponent<UILabel> ().text = curRRL.getRankDesc ();
		// The header key is built from the index, so index 2 reads
		// main_page_rank_page_header_label_text_2.
		targetPanel.transform.Find ("HeaderLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_rank_page_header_label_text_" + finalRequestListIndex);

		// For example, index 5 shows the two buttons and hides the footer, while index 6 hides the
		// buttons and shows the footer.
		toggleBtnOn (finalRequestListIndex < 6);

		yield return StartCoroutine (applyDataToRecordLabel (NumLabel, NameLabel, RecordLabel));
	}

	public IEnumerator delRecord ()
	{
		// Blanks all three columns by reusing the label writer with empty strings.
		StartCoroutine (applyDataToRecordLabel (string.Empty, string.Empty, string.Empty));
		yield return null;
	}

	/// <summary>
	/// Maps list and category to a list index: reqList 0/1/2 with category 0 give 0/2/4, with
	/// category 1 give 1/3/5; any other reqList r gives r + 3, e.g. 3 gives 6.
	/// </summary>
	private int findOutFinalRequestListIndex ()
	{
		int finalIndex = 0;
		// Every branch here also sets DescLabel. category 1 shows the top-100 caption and any
		// other category shows the your-rank caption.
		if (reqList == 0) {
			if (category == 1) {
				finalIndex = 1;
				targetPanel.transform.Find ("DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_rank_page_top_100_btn_text");
			} else {
				finalIndex = 0;
				targetPanel.transform.Find ("DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_rank_page_your_rank_btn_text");
			}
		} else if (reqList == 1) {
			if (category == 1) {
				finalIndex = 3;
				targetPanel.transform.Find ("DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_rank_page_top_100_btn_text");
			} else {
				finalIndex = 2;
				targetPanel.transform.Find ("DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_rank_page_your_rank_btn_text");
			}
		} else if (reqList == 2) {
			if (category == 1) {
				finalIndex = 5;
				targetPanel.transform.Find ("DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_rank_page_top_100_btn_text");
			} else {
				finalIndex = 4;
				targetPanel.transform.Find ("DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_rank_page_your_rank_btn_text");
			}
		} else {
			// Any reqList above 2, or a negative one, skips the category check.
			finalIndex = reqList + 3;
			targetPanel.transform.Find ("DescLabel").GetComponent<UILabel> ().text = "乜乜乜" + LanguageSetting.getString ("main_page_rank_page_unknown_rank_text");
		}

		return finalIndex;
	}

	private IEnumerator applyDataToRecordLabel (string NumLabel, string NameLabel, string RecordLabel)
	{
		GameObject ScrollViewGO = targetPanel.transform.Find ("Scroll View").gameObject;
		ScrollViewGO.transform.Find ("Grid/NumLabel").GetComponent<UILabel> ().text = NumLabel;
		ScrollViewGO.transform.Find ("Grid/NameLabel").GetComponent<UILabel> ().text = NameLabel;
		ScrollViewGO.transform.Find ("Grid/RecordLabel").GetComponent<UILabel> ().text = RecordLabel;
	
		// The wait of one frame puts the collider resize and scroll reset after the frame in which
		// the text changed.
		yield return 0;

		ScrollViewGO.transform.Find ("Grid/NumLabel").GetComponent<UILabel> ().ResizeCollider ();
		ScrollViewGO.transform.Find ("Grid/NameLabel").GetComponent<UILabel> ().ResizeCollider ();
		ScrollViewGO.transform.Find ("Grid/RecordLabel").GetComponent<UILabel> ().ResizeCollider ();
		ScrollViewGO.GetComponent<UIScrollView> ().ResetPosition ();
	}

	private void toggleBtnOn (bool on = true)
	{
		targetPanel.transform.Find ("YourRankButton").gameObject.SetActive (on);
		targetPanel.transform.Find ("Top100Button").gameObject.SetActive (on);
		// The footer is always shown in the opposite state to the two buttons.
		targetPanel.transform.Find ("FooterLabel").gameObject.SetActive (!on);
	}
}
