/*
 * Builds the stock page's list of buy options. Start finds the flow controller, takes its shared
 * other panel and the scroll view's starting position, and loads four localized labels into
 * FieldNames. updatePanel clears the old rows, has the controller's RecordGenerator build one row
 * per label through applyDataToRecord, then switches to the stock page. Each row's click goes to a
 * shared handler on gfc.mpuba, and applyActionToBtn maps a row index to the panel that index
 * opens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPageUseStockShow : MonoBehaviour {

	public MainPageUseMainFlow gfc;
	public GameObject recordSeed;
	public GameObject targetPanel;
	public Vector2 ScrollViewOriginalPos;
	public int recordSeedHeight = 200;
	public int fadeAvailableQuan = 8;

	private string[] FieldNames;
	private string[] cn_FieldNames;
	private string[] zh_FieldNames;


	void Start () {

		// Needs a scene object named "GameFlowControl". gfc, targetPanel and FieldNames are all
		// set in Start, so updatePanel called earlier would hit nulls.
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.OtherPanel;

		ScrollViewOriginalPos = targetPanel.transform.Find("Scroll View").localPosition;
		zh_FieldNames = new string[] {LanguageSetting.getString("main_page_stock_page_btn_buy_duck"), LanguageSetting.getString("main_page_stock_page_btn_buy_item"), LanguageSetting.getString("main_page_stock_page_btn_buy_coin"),LanguageSetting.getString("main_page_stock_page_btn_multiplication")};
		cn_FieldNames = new string[] {LanguageSetting.getString("main_page_stock_page_btn_buy_duck"), LanguageSetting.getString("main_page_stock_page_btn_buy_item"), LanguageSetting.getString("main_page_stock_page_btn_buy_coin"),LanguageSetting.getString("main_page_stock_page_btn_multiplication")};
		// Must run after both arrays are filled, because getSetting only points FieldNames at one
		// of them.
		getSetting();
	}

	void getSetting(){
		if (Master.IS_CN_VERSION) {
			FieldNames = cn_FieldNames;
		} else {
			FieldNames = zh_FieldNames;
		}
	}

	public void updatePanel(){
		updatePanelProcess();
	}

	void updatePanelProcess(){
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		
		// Clears the old rows first so a repeated updatePanel does not stack a second set under
		// the first.
		StartCoroutine (delRecord());
		
		// RecordGenerator calls applyDataToRecord once per row, so the row count must stay equal
		// to FieldNames.Length or FieldNames[index] goes out of range.
		if (FieldNames.Length > 0) {
			StartCoroutine (gfc.phm.RecordGenerator (recordSeed, targetPanel, ScrollViewOriginalPos, FieldNames.Length, applyDataToRecord, true, fadeAvailableQuan, "bottom", recordSeedHeight, false, true, 1, 200));
		}
		
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		gfc.phm.gotoPage(PageState.PAGE_STOCK, true);
	}

	void applyDataToRecord(int index, GameObject record){
		record.transform.Find("Label").GetComponent<UILabel>().text = FieldNames[index];
		EventDelegate eve = new EventDelegate (gfc.mpuba, "OtherStockPanelRecordBtnClick");
		// Passes the record itself to the click handler so the shared handler can tell which record was
		// tapped.
		eve.parameters[0].obj = record;
		record.GetComponent<UIButton>().onClick.Add(eve);
	}

	public IEnumerator delRecord(){
		Transform target = targetPanel.transform.Find ("Scroll View/Grid");
		// Indexing by child works because Unity's Destroy is deferred, so childCount does not
		// shrink while the loop runs.
		for (int child = 0; child < target.childCount; child++) {
			Destroy(target.GetChild(child).gameObject);
		}
		yield return null;
	}

	/// <summary>
	/// Both branches use the same mapping: 0 buy duck, 1 buy item, 2 buy coin, 3 incubate, matching
	/// the order of the labels in FieldNames.
	/// </summary>
	public void applyActionToBtn(GameObject record, int index){
		if (Master.IS_CN_VERSION) {
			switch (index) {
			case 0:
				requestBuyDuck ();
				break;
			case 1:
				requestBuyItem ();
				break;
			case 2:
				requestBuyCoin ();
				break;
			case 3:
				requestIncubate ();
				break;
			// Index 4 and anything above have no record and do nothing.
			case 4:
				break;
			default:
				break;
			}
		}
		else {
			switch (index) {
			case 0:
				requestBuyDuck ();
				break;
			case 1:
				requestBuyItem ();
				break;
			case 2:
				requestBuyCoin ();
				break;
			case 3:
				requestIncubate ();
				break;
			case 4:
				break;
			default:
				break;
			}
		}
	}
	
	void requestBuyDuck(){
		gfc.mpuds.updatePanel ();
	}
	
	void requestBuyItem(){
		gfc.mpuiss.updatePanel (-1, true);
	}
	
	void requestBuyCoin(){
		gfc.mpubcs.updatePanel ();
	}

	void requestIncubate(){
		gfc.mpuisds.updatePanel ();
	}

}
