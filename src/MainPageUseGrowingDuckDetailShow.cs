using UnityEngine;
using System;

/// <summary>
/// Detail overlay of one farm duck (DuckDataPanel): grow time, current weight, whether it has laid
/// its egg, its eating habit, a hunger message and a care tip. Opened by tapping a duck, closed by
/// the panel's back button; the page stays on the farm.
/// </summary>
public class MainPageUseGrowingDuckDetailShow : MonoBehaviour {

	public MainPageUseMainFlow gfc;
	public PageHandleMaster phm;
	public GameObject targetPanel;

	private int RequestingIndex;
	// Picked once per opening, so the hunger message does not change every frame.
	private int FeedMessageRnd = 0;

	void Start () {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		phm = gfc.phm;
		targetPanel = gfc.DuckDataPanel;
		// Four headings, one per line; ResLabel holds the four values on the same lines.
		targetPanel.transform.Find ("FadeUsePanel/TitleLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_growing_duck_detail_panel_title_desc_text");
	}

	public void init(int duckIndex){
		RequestingIndex = duckIndex;
		FeedMessageRnd = UnityEngine.Random.Range (0, 3);
		resetAnim ();
		targetPanel.SetActive (true);
		phm.fadePanel (phm.FadeMiddlePanel, "in");
		gfc.setBlockPanel (true);
		custom (RequestingIndex);
	}

	// The age and hunger timers run on, so the values are refreshed while the panel is open.
	void Update () {
		if (targetPanel.activeSelf) {
			custom (RequestingIndex);
		}
	}

	private void custom(int index){
		Duck duck = gfc.class_duck.getDuckList (index);
		DuckCurrStatus duckCurr = duck.decideDisplayWhatInfo ();

		targetPanel.transform.Find ("FadeUsePanel/NameLabel").GetComponent<UILabel> ().text = duckCurr.getCurName ();
		targetPanel.transform.Find ("FadeUsePanel/ResLabel").GetComponent<UILabel> ().text =
			ConverterUtility.getStringOfTimeSpan (gfc.mpucp.getNowSubtractCreateDate (index), "chinese") + "\n" +
			duckCurr.getCurWeight () + LanguageSetting.getString ("DUCK_WEIGHT_UNIT") + "\n" +
			LanguageSetting.getString (duck.getBoolDuckHasIncubated () ? "main_page_growing_duck_detail_panel_has_incubated" : "main_page_growing_duck_detail_panel_not_incubated") + "\n" +
			LanguageSetting.getString (getHabitKey (duck));
		targetPanel.transform.Find ("FadeUsePanel/FeedMessageLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_growing_duck_detail_panel_feed_message_" + getFeedLevel (index) + "_" + FeedMessageRnd);
		targetPanel.transform.Find ("FadeUsePanel/TipsLabel").GetComponent<UILabel> ().text = LanguageSetting.getString (getTipsKey (duck, index));
	}

	// Both habit flags: eats only its two foods; one flag: picky; none: eats anything.
	private string getHabitKey(Duck duck){
		if (duck.getBoolHabitA () && duck.getBoolHabitB ()) {
			return "main_page_growing_duck_detail_panel_feed_habit_super";
		} else if (duck.getBoolHabitA () || duck.getBoolHabitB ()) {
			return "main_page_growing_duck_detail_panel_feed_habit_normal";
		}
		return "main_page_growing_duck_detail_panel_feed_habit_none";
	}

	/// <summary>
	/// Share of the feed gap still left before the duck may eat again: 90 right after a meal (90%
	/// or more left), 50 while still full, 0 once it is due (it can be fed).
	/// </summary>
	private int getFeedLevel(int index){
		double left = gfc.mpucp.getNowSubtractFeedDate (index).TotalHours;
		if (left <= 0 || DataMaster.FEED_TIME_HOUR_GAP <= 0) {
			return 0;
		}
		if (left / DataMaster.FEED_TIME_HOUR_GAP >= 0.9) {
			return 90;
		}
		return 50;
	}

	// One care tip: worthless (sick/old), hungry, no vaccine yet, sell soon, or nothing to do.
	private string getTipsKey(Duck duck, int index){
		if (duck.getBoolIsSick () || duck.getBoolIsOld ()) {
			return "Dark_Tips_NoMoney";
		}
		if (gfc.mpucp.getNowSubtractFeedDate (index).TotalSeconds <= 0) {
			return "Dark_Tips_Hungry";
		}
		if (!duck.getBoolUsedItemVaccine ()) {
			return "Dark_Tips_Sick";
		}
		if (duck.getBoolIsGrew ()) {
			// Past half of the time from grown to old, the duck should be sold soon.
			TimeSpan leftToOld = gfc.mpucp.getSupposeOldTime (index).Subtract (DateTime.Now.Add (DataMaster.SYS_TIME_DIFF));
			TimeSpan growToOld = gfc.mpucp.getSupposeOldTime (index).Subtract (gfc.mpucp.getSupposeGrowTime (index));
			if (leftToOld.TotalSeconds < growToOld.TotalSeconds / 2) {
				return "Dark_Tips_Sell_2";
			}
			return "Dark_Tips_Sell_1";
		}
		return "Dark_Tips_Hea";
	}

	private void resetAnim(){
		targetPanel.GetComponent<TweenScale> ().ResetToBeginning ();
		targetPanel.GetComponent<TweenScale> ().PlayForward ();
		targetPanel.GetComponent<TweenAlpha> ().ResetToBeginning ();
		targetPanel.GetComponent<TweenAlpha> ().PlayForward ();
		targetPanel.transform.Find ("FadeUsePanel").GetComponent<TweenAlpha> ().ResetToBeginning ();
		targetPanel.transform.Find ("FadeUsePanel").GetComponent<TweenAlpha> ().PlayForward ();
	}

	public void finish(){
		if (targetPanel.activeSelf) {
			phm.fadePanel (phm.FadeMiddlePanel, "out");
			targetPanel.SetActive (false);
			gfc.setBlockPanel (false);
		}
	}
}
