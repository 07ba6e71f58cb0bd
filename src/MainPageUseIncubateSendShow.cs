using UnityEngine;

/// <summary>
/// Breeding sender, password way (page 23): shows the player's ID and the password the receiver
/// must type. The password is the picked duck's uuid, so the receiver's two inputs are the other
/// show id and the other duck uuid. Otherwise it works as QrCodeGen.
/// </summary>
public class MainPageUseIncubateSendShow : MonoBehaviour {

	public MainPageUseMainFlow gfc;
	public PageHandleMaster phm;
	public GameObject targetPanel;

	void Start () {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		phm = gfc.phm;
		targetPanel = gfc.IncubateSendPanel;
		targetPanel.transform.Find ("TitleLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_qr_code_gen_panel_title_text");
		targetPanel.transform.Find ("CurPageLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_qr_code_gen_panel_player_pos_with_genocde_text");
		targetPanel.transform.Find ("DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_new_qrcode_gen_panel_desc_text");
		targetPanel.transform.Find ("IdBgSprite/HeaderLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_new_qrcode_gen_pw1_text");
		targetPanel.transform.Find ("PwBgSprite/HeaderLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_new_qrcode_gen_pw2_text");
		targetPanel.transform.Find ("BackButton/Label").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_qr_code_gen_panel_back_btn_text");
	}

	public void init(){
		targetPanel.transform.Find ("IdBgSprite/Label").GetComponent<UILabel> ().text = DataMaster.ID;
		targetPanel.transform.Find ("PwBgSprite/Label").GetComponent<UILabel> ().text = gfc.mpuisds.getSelectedDuckUuid ();
		// Leaving by the top bar would skip the reply that brings the egg, so it is locked.
		gfc.BaseButtonToggle (false);
		phm.gotoPage (PageState.PAGE_QRCODE_INCUBATE_SEND, true);
	}

	public void ClosePanelBehavior(){
		// MainPageUseMainFlow.waitResponse routes "Yes" to ConfirmToClosePanel.
		phm.setWhichConfirmActionIsWaiting ("qrcode_gen_ask_confirm_to_back");
		phm.showPanel (false, false, false, true, LanguageSetting.getString ("main_page_new_qrcode_gen_panel_back_ask_confirm_text"));
	}

	public void ConfirmToClosePanel(){
		StartCoroutine (gfc.ienum_action.WaitToReplyIncubate (gfc.mpuisds.getSelectedDuckUuid ()));
	}

	// Nobody bred with this password: back to the role menu without an egg.
	public void ReturnToPrevPage(){
		gfc.BaseButtonToggle (true);
		gfc.mpuincubates.updatePanel ();
	}
}
