using UnityEngine;

/// <summary>
/// Breeding receiver, password way (page 24): the player types the sender's ID and password (the
/// sender's duck uuid, see MainPageUseIncubateSendShow); confirm asks the server to create the egg.
/// </summary>
public class MainPageUseIncubateReceiveShow : MonoBehaviour {

	public MainPageUseMainFlow gfc;
	public PageHandleMaster phm;
	public GameObject targetPanel;

	void Start () {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		phm = gfc.phm;
		targetPanel = gfc.IncubateReceivePanel;
		targetPanel.transform.Find ("TitleLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_qr_code_scan_panel_title_text");
		targetPanel.transform.Find ("CurPageLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_qr_code_scan_panel_player_pos_text");
		targetPanel.transform.Find ("DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_new_qrcode_scan_panel_desc_text");
		targetPanel.transform.Find ("IdBgSprite/HeaderLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_new_qrcode_scan_panel_id_input_text");
		targetPanel.transform.Find ("PwBgSprite/HeaderLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_new_qrcode_scan_panel_pw_input_text");
		targetPanel.transform.Find ("BackButton/Label").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_new_qrcode_scan_panel_back_btn_text");
		targetPanel.transform.Find ("ConfirmButton/Label").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_new_qrcode_scan_panel_confirm_btn_text");
	}

	public void init(){
		clearInput ();
		phm.gotoPage (PageState.PAGE_QRCODE_INCUBATE_RECEIVE, true);
	}

	// The input labels hold what the player typed.
	void clearInput(){
		targetPanel.transform.Find ("IdBgSprite/Label").GetComponent<UILabel> ().text = string.Empty;
		targetPanel.transform.Find ("PwBgSprite/Label").GetComponent<UILabel> ().text = string.Empty;
	}

	public void PassValueToServer(){
		string otherShowId = targetPanel.transform.Find ("IdBgSprite/Label").GetComponent<UILabel> ().text.Trim ();
		string otherDuckUuid = targetPanel.transform.Find ("PwBgSprite/Label").GetComponent<UILabel> ().text.Trim ();

		if (otherShowId.Length == 0 || otherDuckUuid.Length == 0) {
			phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_new_qrcode_scan_panel_input_error_text"));
			return;
		}
		if (otherShowId.Equals (DataMaster.ID)) {
			phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_new_qrcode_scan_panel_input_error_self_text"));
			return;
		}
		StartCoroutine (gfc.ienum_action.WaitToCreateIncubate (gfc.mpuisds.getSelectedDuckUuid (), otherShowId, otherDuckUuid));
	}

	/// <summary>
	/// The egg was created ([newegg] already read): back to the farm with the new data, and the
	/// alert that opens the got-egg popup when answered.
	/// </summary>
	public void HandleIncubateSuccess(){
		clearInput ();
		gfc.mpubds.updateAfterIncubate ();
		phm.gotoPage (PageState.PAGE_MAIN, false);
		phm.setWhichAlertActionIsWaiting ("qr_scan_success_on_create_incubate");
		phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_qr_code_scan_panel_spawn_egg_success"));
	}

	// Back button: to the role menu.
	public void ReturnToPrevPage(){
		gfc.mpuincubates.updatePanel ();
	}
}
