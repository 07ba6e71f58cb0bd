using UnityEngine;

/// <summary>
/// Breeding sender, QR way (page 17): shows a QR code holding the player's show id and the picked
/// duck's uuid, "[qr]ID;UUID[/qr]", which the receiver scans. The top bar is locked while it
/// waits; the back button asks for confirmation and then asks the server for the egg.
/// </summary>
public class QrCodeGen : MonoBehaviour {

	public MainPageUseMainFlow gfc;
	public PageHandleMaster phm;
	public GameObject targetPanel;
	public int qrCodeSize = 256;

	private Texture2D qrTexture;

	void Start () {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		phm = gfc.phm;
		targetPanel = gfc.QrCodeGenPanel;
		targetPanel.transform.Find ("TitleLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_qr_code_gen_panel_title_text");
		targetPanel.transform.Find ("CurPageLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_qr_code_gen_panel_player_pos_with_genocde_text");
		targetPanel.transform.Find ("DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_qr_code_gen_panel_desc_text");
		targetPanel.transform.Find ("BackButton/Label").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_qr_code_gen_panel_back_btn_text");
	}

	public void init(){
		releaseTexture ();
		qrTexture = createQrTexture (makeQrText (DataMaster.ID, gfc.mpuisds.getSelectedDuckUuid ()), qrCodeSize);
		targetPanel.transform.Find ("QrCodeTexture").GetComponent<UITexture> ().mainTexture = qrTexture;
		// Leaving by the top bar would skip the reply that brings the egg, so it is locked.
		gfc.BaseButtonToggle (false);
		phm.gotoPage (PageState.PAGE_QRCODE_GEN, true);
	}

	/// <summary>
	/// The code's text: what the receiver passes on as other show id and other duck uuid.
	/// QrCodeScan.readQrText reads it back.
	/// </summary>
	public static string makeQrText(string showId, string duckUuid){
		return "[qr]" + showId + ";" + duckUuid + "[/qr]";
	}

	// Draws the QR matrix black on white; texture row 0 is the bottom, matrix row 0 the top.
	Texture2D createQrTexture(string text, int size){
		ZXing.Common.BitMatrix matrix = new ZXing.QrCode.QRCodeWriter ().encode (text, ZXing.BarcodeFormat.QR_CODE, size, size);
		int width = matrix.Width;
		int height = matrix.Height;
		Color32[] pixels = new Color32[width * height];
		Color32 black = new Color32 (0, 0, 0, 255);
		Color32 white = new Color32 (255, 255, 255, 255);
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				pixels [y * width + x] = matrix [x, height - 1 - y] ? black : white;
			}
		}
		Texture2D tex = new Texture2D (width, height, TextureFormat.ARGB32, false);
		tex.SetPixels32 (pixels);
		tex.Apply ();
		return tex;
	}

	void releaseTexture(){
		if (qrTexture != null) {
			targetPanel.transform.Find ("QrCodeTexture").GetComponent<UITexture> ().mainTexture = null;
			Destroy (qrTexture);
			qrTexture = null;
		}
	}

	public void ClosePanelBehavior(){
		// MainPageUseMainFlow.waitResponse routes "Yes" to ConfirmToClosePanel.
		phm.setWhichConfirmActionIsWaiting ("qrcode_gen_ask_confirm_to_back");
		phm.showPanel (false, false, false, true, LanguageSetting.getString ("main_page_qr_code_gen_panel_back_ask_confirm_text"));
	}

	/// <summary>
	/// Asks the server whether a receiver bred with this duck: an egg comes back (got-egg popup),
	/// or "fail" brings ReturnToPrevPage.
	/// </summary>
	public void ConfirmToClosePanel(){
		StartCoroutine (gfc.ienum_action.WaitToReplyIncubate (gfc.mpuisds.getSelectedDuckUuid ()));
	}

	// Nobody bred with this code: back to the role menu without an egg.
	public void ReturnToPrevPage(){
		releaseTexture ();
		gfc.BaseButtonToggle (true);
		gfc.mpuincubates.updatePanel ();
	}
}
