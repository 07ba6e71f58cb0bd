using UnityEngine;

/// <summary>
/// Game settings shared by every scene, on the "Master" object of the first scene. The object is
/// kept across scene loads; the login and farm scenes only check that it exists.
/// </summary>
public class Master : MonoBehaviour {

	// Server address set on the scene object (the host fills it in); Awake copies it to the statics.
	public string ServerUrl;

	// Base address of logincheck. Register, transfer and login go to URL, which logincheck
	// replaces with the address the server returns.
	public static string SERVURL;
	public static string URL;
	// Base address of the content download, given by logincheck.
	public static string DLCURL;

	public static string VERSION = "1.0.0";
	// Content version of the files on the device; null until the saved data or an update sets it.
	public static string DLC_VERSION;

	// The simplified Chinese table is empty, so this build uses the traditional one.
	public static bool IS_CN_VERSION = false;
	// true: breeding partners meet through a QR code; false: through a typed ID and password.
	public static bool QrCodeUsed = true;

	public static SceneFlowManager sfm;

	void Awake() {
		if (ServerUrl != null && !ServerUrl.Trim().Equals(string.Empty)) {
			// Every address is used as a prefix ("logincheck.php"), so it must end with "/".
			string url = ServerUrl.Trim();
			if (!url.EndsWith("/")) {
				url += "/";
			}
			SERVURL = url;
			URL = url;
		}
		// No text can be read before the table is chosen.
		LanguageSetting.getSetting();
		if (sfm == null) {
			sfm = new SceneFlowManager();
		}
		DontDestroyOnLoad(gameObject);
	}
}
