/*
 * Fills the draw page from the first three draw records and shows the player's money and hold
 * count. It also handles a tap on a record. Money is checked first and free hold space second, and
 * only when both pass does it start the shared draw coroutine. Otherwise it shows the matching
 * alert through gfc.phm.
 */
using UnityEngine;

public class MainPageUseDrawShow : MonoBehaviour {
	
	public MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	/// <summary>
	/// Number of records copied to the page. Children RecordSprite_0 to RecordSprite_(n-1) must
	/// exist, and the record list must have that many entries.
	/// </summary>
	public int AvailableRecordQuan = 3;

	void Start () {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		targetPanel = gfc.DrawPanel;
	}

	public void updatePanel(){ updatePanelProcess (); }

	void updatePanelProcess(){
		// The third flag is set while labels are filled and cleared afterwards, then the page
		// switches to the draw page.
		gfc.phm.showPanel (false, false, true, false, string.Empty);

		for (int i = 0; i < AvailableRecordQuan; i++) {
			applyDataToRecord (i);
		}
		updatePanelText ();

		gfc.phm.showPanel (false, false, false, false, string.Empty);
		gfc.phm.gotoPage (PageState.PAGE_STOCK_DRAW, true);
	}

	void updatePanelText(){
		targetPanel.transform.Find ("MoneyBgSprite/Label").GetComponent<UILabel> ().text = LanguageSetting.getString ("DUCK_MONEY_UNIT") + " " + StringUtility.addCommaToString (DataMaster.PlayerData.getMoney ());
		targetPanel.transform.Find ("HoldBgSprite/Label").GetComponent<UILabel> ().text = DataMaster.PlayerData.getCurrHoldCount () + "/" + DataMaster.PlayerData.getHoldLimit () + LanguageSetting.getString ("DUCK_UNIT_TEXT");
	}

	void applyDataToRecord(int index){
		DrawRecord record = gfc.class_drl.getRecordList (index);
		targetPanel.transform.Find ("Scroll View/Grid/RecordSprite_" + index + "/Label").GetComponent<UILabel> ().text = record.getDrawTitle ();
		targetPanel.transform.Find ("Scroll View/Grid/RecordSprite_" + index + "/DescLabel").GetComponent<UILabel> ().text = record.getDrawDesc ();
		// "[ff0000]…[-]" is NGUI colour markup, so the cost text shows in red.
		targetPanel.transform.Find ("Scroll View/Grid/RecordSprite_" + index + "/MoneyLabel").GetComponent<UILabel> ().text = "[ff0000]" + LanguageSetting.getString ("main_page_draw_page_money_need_text") + LanguageSetting.getString("DUCK_MONEY_UNIT") + record.getDrawCost () + "[-]";
	}

	public void drawSuccess(string cost, string poolTitle){
		gfc.mpugus.init (poolTitle);
		updatePanelText ();
		gfc.phm.showPanel (false, false, false, false, string.Empty);
	}

	public void handleDrawBehavior(GameObject record, int record_id){
		Debug.Log ("gfc.class_drl.getRecordList(record_id).getDrawCost(): " + gfc.class_drl.getRecordList (record_id).getDrawCost ());
		// Codes from checkRequirementPass: 400 starts the draw, 403 means no free slot, and 404
		// means not enough money. No other code is returned.
		switch (checkRequirementPass(record_id)) {
		case 400: StartCoroutine (gfc.ienum_action.WaitToDrawDuck (gfc.class_drl.getRecordList (record_id).getDrawPoolId (), gfc.class_drl.getRecordList (record_id).getDrawCost (), gfc.class_drl.getRecordList (record_id).getDrawTitle ())); 
			break;
		case 403: gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_draw_page_alert_not_enough_space"));
			break;
		case 404 : gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_draw_page_alert_not_enough_money"));
			break;
		}
	}

	int checkRequirementPass(int record_id){
		// Money comes first. With 100 money and a cost of "150" the result is 404 even if slots
		// are free. With enough money and a hold of 5/5 it is 403. The cost string must parse as
		// an int.
		return DataMaster.PlayerData.getMoney () >= int.Parse (gfc.class_drl.getRecordList (record_id).getDrawCost ()) ? DataMaster.PlayerData.getHoldLimit () - DataMaster.PlayerData.getCurrHoldCount () > 0 ? 400 : 403 :  404;
	}
}
