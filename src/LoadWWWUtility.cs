/*
 * Loads local files and server responses as coroutines. Each one builds a WWW request, yields
 * until it completes, then passes the decoded result to a callback, or null when
 * ErrorControlManager.CheckError reports a failure. Local paths go through
 * SaveAndLoadUtility.pathForWWWURL, while loadWWWwithForm uses the URL as given. The static finish
 * flag is cleared when a load starts and set when it ends. One flag serves every load, so with two
 * loads running it turns true as soon as either one ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public static class LoadWWWUtility
{
	public static bool finish=false;

    public static IEnumerator loadSound(string soundName, string insertURL, System.Action<AudioClip> result)
    {
		finish=false;
        string URL = SaveAndLoadUtility.pathForWWWURL(insertURL);

        WWW w = new WWW(URL);
        yield return w;
		if(ErrorControlManager.CheckError(w.error))
		{
			result(null);
		}
		else{
			// The arguments ask for a 2D, streamed clip decoded as MPEG.
			result(w.GetAudioClip(false, true, AudioType.MPEG));
		}
        w.Dispose();
		finish=true;
    }

	public static IEnumerator loadImg(string insertURL, System.Action<Texture2D> result)
	{
		finish=false;
		string URL = SaveAndLoadUtility.pathForWWWURL(insertURL);

        WWW w = new WWW(URL);
        yield return w;

		if(ErrorControlManager.CheckError(w.error))
		{
			result(null);
		}
		else{
			result(SecurityUtility.decryptDlcImg(w.text));
		}
        w.Dispose();
		finish=true;
	}
	
	public static IEnumerator loadImgWithoutDecode(string insertURL, System.Action<Texture2D> result)
	{
		finish=false;
		string URL = SaveAndLoadUtility.pathForWWWURL(insertURL);

        WWW w = new WWW(URL);
        yield return w;

		if(ErrorControlManager.CheckError(w.error)){
			result(null);
		}
		else{
			// The 0×0 size is only a starting size, because LoadImage resizes the texture to the
			// decoded PNG or JPG.
			Texture2D tex = new Texture2D(0, 0,TextureFormat.ARGB32, false);
			tex.LoadImage(w.bytes);
			result(tex);
		}
        w.Dispose();
		finish=true;
	}
	public static IEnumerator loadImg(string insertURL, UITexture target)
	{
		finish=false;
		string URL = SaveAndLoadUtility.pathForWWWURL(insertURL);

        WWW w = new WWW(URL);
        yield return w;

		if(ErrorControlManager.CheckError(w.error)){
			// A failed load clears whatever texture the target showed before.
			target.mainTexture = null; 
		}
		else{
			target.mainTexture = SecurityUtility.decryptDlcImg(w.text);
		}
        w.Dispose();
		finish=true;
	}
	
	public static string loadIntenalDoc(string fileName, bool isDLC=true)
	{
		string path=SaveAndLoadUtility.pathForFileSteamUse(fileName);
		string text=null;
		if (File.Exists(path))
		{
            FileStream fileOpen = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader fileRead = new StreamReader(fileOpen);
            // Only the first line is read, and since the saved text is a single Base64 line, this
            // takes all of it. A missing or empty file leaves text null, and null is returned
            // without decryption.
            text = fileRead.ReadLine();
            fileRead.Close();
            fileOpen.Close();			
		}

		
		if(text != null)
		{
			if(isDLC)
			{
				return SecurityUtility.decryptDlcDoc(text);
			}
			else{
				return SecurityUtility.decryptInternalDat(text);
			}
		}
		return text;
	}
	
	public static IEnumerator loadDoc(string insertURL, System.Action<string> result)
	{
		finish=false;
		string URL = SaveAndLoadUtility.pathForWWWURL(insertURL);

        WWW w = new WWW(URL);
        yield return w;

		if(ErrorControlManager.CheckError(w.error)){
			result(null);
		}
		else{
			result(w.text);
		}
        w.Dispose();
		finish=true;
	}

	/// <summary>
	/// Sends a request with an optional form and returns the decrypted response.
	/// </summary>
	/// <param name="insertURL">Request URL.</param>
	/// <param name="form">Form.</param>
	/// <param name="result">Result.</param>
	public static IEnumerator loadWWWwithForm(string insertURL, WWWForm form, System.Action<string> result)
	{
		finish=false;
		string url = insertURL;
		WWW w = null;
        // With a form the request is a POST; without one it is a GET.
        if (form != null)
        {
           w = new WWW(url, form);
        }
        else
        {
            w = new WWW(url);
        }

        yield return w;

		Debug.Log("[Server Respone]: "+w.text);
		bool retrieveError = false;
		string tmp=string.Empty;
		// The body is decrypted before w.error is checked. Any exception here, such as malformed
		// Base64, is reported through setRetrieveError instead of CheckError.
		try
		{
			tmp=SecurityUtility.decrypt(w.text);
		}
		catch (System.Exception e)
		{
			retrieveError=true;
			Debug.Log(e);
		}

		if(retrieveError)
		{
			ErrorControlManager.setRetrieveError();
			result(null);
		}
		else if(ErrorControlManager.CheckError(w.error, tmp))
		{
			result(null);
		}
		else{
			result(tmp);
		}
        w.Dispose();
		finish=true;
	}
}
