using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Breeding receiver, QR way (page 16): shows the camera and decodes its frames until a sender's
/// code "[qr]ID;UUID[/qr]" is seen, then asks the server to create the egg. Scanning waits while a
/// dialog is up, and stops after an invalid code until Resume.
/// </summary>
public class QrCodeScan : MonoBehaviour {

	public MainPageUseMainFlow gfc;
	public PageHandleMaster phm;
	public GameObject targetPanel;
	// Seconds between two decodes.
	public float scanInterval = 0.2f;

	private WebCamTexture camTexture;
	private ZXing.BarcodeReaderGeneric reader;
	private bool scanPaused;
	private float nextScanTime;

	void Start () {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		phm = gfc.phm;
		// Its title and desc labels are set by MainPageUseMainFlow.applyLang.
		targetPanel = gfc.QrCodeScanPanel;
	}

	public void init(){
		scanPaused = false;
		if (camTexture == null) {
			camTexture = new WebCamTexture ();
		}
		targetPanel.transform.Find ("CameraTexture").GetComponent<UITexture> ().mainTexture = camTexture;
		camTexture.Play ();
		nextScanTime = Time.time;
		phm.gotoPage (PageState.PAGE_QRCODE_SCAN, true);
	}

	void Update () {
		if (camTexture == null || !camTexture.isPlaying) {
			return;
		}
		// Left by another way (top bar): the camera is not needed any more.
		if (!phm.checkIsTargetPage (PageState.PAGE_QRCODE_SCAN)) {
			stopCamera ();
			return;
		}
		if (scanPaused || !phm.checkNoSituation () || Time.time < nextScanTime) {
			return;
		}
		nextScanTime = Time.time + scanInterval;

		string text = decodeFrame ();
		if (text != null) {
			handleScanResult (text);
		}
	}

	// The frame's QR text, or null when no code is found.
	string decodeFrame(){
		int width = camTexture.width;
		int height = camTexture.height;
		// A camera reports 16 x 16 until its first frame arrives.
		if (width <= 16 || height <= 16) {
			return null;
		}
		Color32[] pixels = camTexture.GetPixels32 ();

		// RGBA bytes top row first; Unity's pixel rows start at the bottom.
		byte[] rgba = new byte[width * height * 4];
		for (int y = 0; y < height; y++) {
			int src = (height - 1 - y) * width;
			int dst = y * width * 4;
			for (int x = 0; x < width; x++) {
				Color32 c = pixels [src + x];
				rgba [dst++] = c.r;
				rgba [dst++] = c.g;
				rgba [dst++] = c.b;
				rgba [dst++] = c.a;
			}
		}

		if (reader == null) {
			reader = new ZXing.BarcodeReaderGeneric ();
			reader.Options.PossibleFormats = new List<ZXing.BarcodeFormat> { ZXing.BarcodeFormat.QR_CODE };
			reader.Options.TryHarder = true;
		}
		ZXing.Result result = reader.Decode (new ZXing.RGBLuminanceSource (rgba, width, height, ZXing.RGBLuminanceSource.BitmapFormat.RGBA32));
		return result == null ? null : result.Text;
	}

	/// <summary>
	/// Reads a code written by QrCodeGen.makeQrText: { show id, duck uuid }, or null when the text
	/// is not in that form.
	/// </summary>
	string[] readQrText(string text){
		if (!text.StartsWith ("[qr]") || !text.EndsWith ("[/qr]")) {
			return null;
		}
		string[] data = text.Substring (4, text.Length - 9).Split (';');
		if (data.Length != 2 || data [0].Length == 0 || data [1].Length == 0) {
			return null;
		}
		return data;
	}

	void handleScanResult(string text){
		string[] data = readQrText (text);
		// A foreign code, or the player's own code, pauses scanning until the alert is answered.
		if (data == null || data [0].Equals (DataMaster.ID)) {
			scanPaused = true;
			phm.setWhichAlertActionIsWaiting ("qr_scan_vaild_fail");
			phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_qr_code_scan_panel_vaildate_fail_text"));
			return;
		}
		// While the request runs the loading panel is up, so no further frame is decoded.
		StartCoroutine (gfc.ienum_action.WaitToCreateIncubate (gfc.mpuisds.getSelectedDuckUuid (), data [0], data [1]));
	}

	// Alert "qr_scan_vaild_fail" answered.
	public void Resume(){
		scanPaused = false;
		nextScanTime = Time.time + scanInterval;
	}

	/// <summary>
	/// The egg was created ([newegg] already read): back to the farm with the new data, and the
	/// alert that opens the got-egg popup when answered.
	/// </summary>
	public void HandleIncubateSuccess(){
		stopCamera ();
		gfc.mpubds.updateAfterIncubate ();
		phm.gotoPage (PageState.PAGE_MAIN, false);
		phm.setWhichAlertActionIsWaiting ("qr_scan_success_on_create_incubate");
		phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_qr_code_scan_panel_spawn_egg_success"));
	}

	// Close button: camera off, back to the role menu.
	public void ClosePanelBehavior(){
		stopCamera ();
		gfc.mpuincubates.updatePanel ();
	}

	void stopCamera(){
		scanPaused = false;
		if (camTexture != null && camTexture.isPlaying) {
			camTexture.Stop ();
		}
		targetPanel.transform.Find ("CameraTexture").GetComponent<UITexture> ().mainTexture = null;
	}

	void OnDestroy(){
		if (camTexture != null && camTexture.isPlaying) {
			camTexture.Stop ();
		}
	}
}
