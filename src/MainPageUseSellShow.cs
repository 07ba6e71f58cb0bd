/*
 * Runs the sell dialog for a duck that has been placed on the sell board grid. FixedUpdate watches
 * the grid, and when a child shows up while no sale is open, init reads the duck index from that
 * child's name and fills the dialog. init also sets the dialog's state flags and blocks the main
 * panel. finish closes the dialog, either returning the duck to the duck panel or destroying it if
 * it was sold, but only after unlock_click has allowed control. ProcessSell starts the sell
 * request. SoldFinish marks the sale, updates timers and names, closes the dialog, saves, and then
 * plays the UFO animation.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseSellShow : MonoBehaviour {
	/// <summary>
	/// True while the dialog is open. It stops FixedUpdate from calling init again.
	/// </summary>
	public bool Selling;
	private MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	/// <summary>
	/// Stays false from init until unlock_click, and finish is ignored while it is false.
	/// </summary>
	private bool canControl;
	public UIGrid UfoGrid;
	public bool DuckSold;
	public bool StopAI;
	/// <summary>
	/// The duck index of the sale that is open, or -1 before any sale.
	/// </summary>
	public int RequestingIndex = -1;
	public string sellMoney = "0";

	// Use this for initialization
	void Start () {
		gfc = GetComponent<MainPageUseMainFlow> ();
		targetPanel = gfc.SellPanel;
		targetPanel.transform.Find ("FadeUsePanel/TitleLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_ask_sell_panel_title_text");
		targetPanel.transform.Find ("FadeUsePanel/TipsLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_ask_sell_panel_tips_text");
		targetPanel.transform.Find ("FadeUsePanel/ConfirmButton/Label").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_ask_sell_panel_ask_confirm_text");
		targetPanel.transform.Find ("FadeUsePanel/BackButton/Label").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_ask_sell_panel_ask_deny_text");
		targetPanel.transform.Find ("FadeUsePanel/NameLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_ask_sell_panel_desc_text");
		UfoGrid = gfc.MainPanel.transform.Find ("SellBoard/Grid").GetComponent<UIGrid> ();
		RequestingIndex = -1;
		sellMoney = "0";
	}

	public void init ()
	{
		// The child's name is split on underscores and the second part is the duck index, so a
		// name like X_3 gives index 3. int.Parse throws if that part is not numeric.
		string[] Spliter = SplitUtility.SplitString (UfoGrid.transform.GetChild (0).name, "_");
		canControl = false;
		resetAnim ();
		targetPanel.SetActive (true);
		gfc.phm.fadePanel (gfc.phm.FadeMiddlePanel, "in");
		gfc.setBlockPanel (true);
		gfc.mpuanims.DuckSkin = gfc.class_duck.getDuckList (int.Parse (Spliter [1])).decideDisplayWhatInfo ().getCurSkin ();
		gfc.mpuanims.DuckName = gfc.class_duck.getDuckList (int.Parse (Spliter [1])).decideDisplayWhatInfo ().getCurName ();
		applyDuckInfo (int.Parse (Spliter [1]));
		Selling = true;
		DuckSold = false;
		StopAI = false;
		// The duck is hidden but stays in the grid, so Selling alone is what stops a repeat init.
		UfoGrid.transform.GetChild (0).gameObject.SetActive (false);
		RequestingIndex = int.Parse (Spliter [1]);
		sellMoney = "0";
	}
	
	private void applyDuckInfo (int index)
	{
		targetPanel.transform.Find ("FadeUsePanel/NameLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_ask_sell_panel_desc_text");
		DuckCurrStatus dcs = gfc.class_duck.getDuckList (index).decideDisplayWhatInfo ();
		targetPanel.transform.Find ("FadeUsePanel/ResLabel").GetComponent<UILabel> ().text = dcs.getCurName () + "\n" + dcs.getCurWeight () + LanguageSetting.getString ("DUCK_WEIGHT_UNIT") + "\n" + LanguageSetting.getString ("DUCK_MONEY_UNIT") + sellPriceCalculation (dcs.getCurSkin (), dcs.getCurWeight (), dcs.getCurStar ());
		StartCoroutine (LoadWWWUtility.loadImg ("duck/" + dcs.getCurSkin (), targetPanel.transform.Find ("FadeUsePanel/Texture").GetComponent<UITexture> ()));
	}

	private int sellPriceCalculation (string curSkin, int weight, int star)
	{
		Debug.Log ("curSkin: " + curSkin + "; weight: " + weight + "; star: " + star);
		// These three skins, and the single skin in the next branch, use fixed configured prices
		// instead of the formula.
		if (curSkin.Equals ("00005") || curSkin.Equals ("00004") || curSkin.Equals ("00006")) {
			return int.Parse (DataMaster.SELL_PRICE_OF_OTHOR_PROBLEM_DUCK);

		} else if (curSkin.Equals ("00072")) {
			return int.Parse (DataMaster.SELL_PRICE_OF_OLD_DUCK);

		} else {
			// The price is weight × (A + B × star), rounded up. For example, weight 3, A 1.2, B
			// 0.1 and star 2 give 3 × 1.4 = 4.2, which becomes 5.
			return Mathf.CeilToInt (weight * (float.Parse (DataMaster.SELL_PRICE_FACTOR_A) + float.Parse (DataMaster.SELL_PRICE_FACTOR_B) * star));
		}
	}

	private void resetAnim ()
	{
		// Each tween is reset before it plays, so the dialog animates in every time it opens, not
		// just the first time.
		targetPanel.GetComponent<TweenScale> ().ResetToBeginning ();
		targetPanel.GetComponent<TweenScale> ().PlayForward ();
		targetPanel.GetComponent<TweenAlpha> ().ResetToBeginning ();
		targetPanel.GetComponent<TweenAlpha> ().PlayForward ();
		targetPanel.transform.Find ("FadeUsePanel").GetComponent<TweenAlpha> ().ResetToBeginning ();
		targetPanel.transform.Find ("FadeUsePanel").GetComponent<TweenAlpha> ().PlayForward ();
	}

	public void unlock_click ()
	{
		canControl = true;
	}

	public void finish ()
	{
		if (canControl) {
			canControl = false;
			gfc.phm.fadePanel (gfc.phm.FadeMiddlePanel, "out");
			targetPanel.SetActive (false);
			gfc.setBlockPanel (false);
			Selling = false;
			// An unsold duck is shown again and moved under the duck panel. This takes it out of
			// the grid, so the grid's childCount drops.
			if (!DuckSold) {
				UfoGrid.transform.GetChild (0).gameObject.SetActive (true);
				UfoGrid.transform.GetChild (0).parent = gfc.DuckPanel.transform;
			} else {
				Destroy (UfoGrid.transform.GetChild (0).gameObject);
				// DuckSold is reset so the next sale starts out unsold.
				DuckSold = false;
			}
			Destroy (targetPanel.transform.Find ("FadeUsePanel/Texture").GetComponent<UITexture> ().mainTexture);
			targetPanel.transform.Find ("FadeUsePanel/Texture").GetComponent<UITexture> ().mainTexture = null;
			StopAI = false;
		}
	}

	/// <summary>
	/// A new sale opens only once the grid has a child and no sale is open.
	/// </summary>
	void FixedUpdate ()
	{
		if (UfoGrid.transform.childCount > 0 && !Selling) {
			init ();
		}
	}



	public void ProcessSell ()
	{
		// The request is identified by the stored index's uuid, so RequestingIndex must still
		// point at the same duck.
		StartCoroutine (gfc.ienum_action.WaitToSellDuck (gfc.class_duck.getDuckList (RequestingIndex).getDuckUuid ()));
	}

	public IEnumerator SoldFinish ()
	{
		// These are set before finish so it destroys the duck instead of returning it. finish only
		// acts if unlock_click has already run.
		DuckSold = true;
		StopAI = true;
		gfc.mpucp.removeDuckTimerByIndex (RequestingIndex);
		gfc.mpubds.ReNameDuck ();
		finish ();
		gfc.SaveTmpData ();
		// The UFO animation and the final panel reset wait half a second after the save.
		yield return new WaitForSeconds (0.5f);
		PlayUFOAnim ();
		gfc.phm.showPanel (false, false, false, false, string.Empty);
	}

	private void PlayUFOAnim ()
	{
		gfc.mpuanims.PlayUFO ();
	}
}
