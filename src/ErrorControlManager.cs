/// <summary>
/// State of the last server request, read by the scenes after each request: "404" (no
/// connection), "error" (fatal, the error panel quits), "alert" (a message for the player) or
/// "ok" (the reply holds [data]). A refused request's reply is [error]state;message[/error].
/// </summary>
public static class ErrorControlManager {

	private static string errorState = string.Empty;
	private static string errorText = string.Empty;

	/// <summary>
	/// Local file loads: true when the load failed. The request state is left as it is.
	/// </summary>
	public static bool CheckError(string wwwError) {
		return !string.IsNullOrEmpty(wwwError);
	}

	/// <summary>
	/// Server requests: sets the state and text from the transport error and the decrypted reply,
	/// and returns true when the reply must not be used.
	/// </summary>
	public static bool CheckError(string wwwError, string reply) {
		if (!string.IsNullOrEmpty(wwwError)) {
			setError("404", LanguageSetting.getString("error_cant_connent"));
			return true;
		}
		if (SplitUtility.isTagExist(reply, "error")) {
			// The message may itself hold ";", so only the first one splits.
			string error = SplitUtility.GetStringFrom(reply, "error");
			int sep = error.IndexOf(';');
			string state = sep < 0 ? error : error.Substring(0, sep);
			string message = sep < 0 ? string.Empty : error.Substring(sep + 1);
			setError(state.Trim(), message);
			return true;
		}
		if (!SplitUtility.isTagExist(reply, "data")) {
			setError("error", LanguageSetting.getString("error_cant_connent"));
			return true;
		}
		setError("ok", string.Empty);
		return false;
	}

	// The reply could not be decrypted.
	public static void setRetrieveError() {
		setError("error", LanguageSetting.getString("error_cant_connent"));
	}

	public static string getErrorState() {
		return errorState;
	}

	// Never null: the dialogs show it when they are given no text.
	public static string getErrorText() {
		return errorText;
	}

	private static void setError(string state, string text) {
		errorState = state == null ? string.Empty : state;
		errorText = text == null ? string.Empty : text;
	}
}
