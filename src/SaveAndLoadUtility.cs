/*
 * Stores app data in encrypted files under the platform's persistent data folder. SaveAll builds
 * one tagged string: [data][rg]ID;KEY[/rg][se]BGM flag;SE flag;BGM volume;SE
 * volume[/se][dlc]version[/dlc], then extra, closed by [/data]. Save writes that string to the
 * file named data. Load reads the file back through LoadWWWUtility.loadIntenalDoc with the
 * internal-data key.
 */
using System;
using System.IO;
using UnityEngine;

public class SaveAndLoadUtility
{	
	static string fileName = "data";
	public static void Save(string str, string saveFileName)
	{
        SaveCore(str, saveFileName);
	}
    public static void Save(string str)
    {
        SaveCore(str, fileName);
    }
    static void SaveCore(string str, string saveFileName)
    {
        string path = pathForFileSteamUse(saveFileName);
        // FileMode.Create replaces any earlier contents. The text is trimmed, encrypted and
        // written as Base64 with no line breaks, so the reader can take it with one ReadLine.
        FileStream fileOpen = new FileStream(path, FileMode.Create, FileAccess.Write);
        StreamWriter fileWrite = new StreamWriter(fileOpen);
        fileWrite.Write(SecurityUtility.encryptInternalDat(str.Trim()));
        fileWrite.Close();
        fileOpen.Close();
    }
	
	public static void SaveAll(string extra="")
	{
		string result =string.Empty;
		//data
		result+="[data]";
		//rg
		result+="[rg]"+DataMaster.ID+";"+DataMaster.KEY+"[/rg]";
		result+="[se]";
		result+=StringUtility.BoolToString(SoundSetting.getBGMEnable());
		result+=";";
		result+=StringUtility.BoolToString(SoundSetting.getSEEnable());
		result+=";";
		result+=SoundSetting.getBGMVolume();
		result+=";";
		result+=SoundSetting.getSEVolume();
		result+="[/se]";
		result+="[dlc]";
		result+=Master.DLC_VERSION;
		result+="[/dlc]";
		// extra is inserted word for word inside [data], after the [dlc] section.
		result+=extra;
		result+="[/data]";
        Debug.Log("Master.DLC_VERSION: "+Master.DLC_VERSION);
		Save(result.Trim());
	}

    public static void SaveImg(Texture2D input, string fileName)
    {
        byte[] imgbytes = input.EncodeToPNG();
        // The image is stored as plain PNG bytes and overwrites any file with that name.
        File.WriteAllBytes(pathForFileSteamUse(fileName), imgbytes);
    }
    
    public static string Load()
	{
		return LoadWWWUtility.loadIntenalDoc(fileName, false);
	}
	
	public static string LoadOtherTxt(string _fileName)
	{
		return LoadWWWUtility.loadIntenalDoc(_fileName, false);
	}
	
	/// <summary>
    /// Gets the WWW path for the URL.  
    /// </summary>
    /// <param name="filename">Filename.</param>
    public static string pathForWWWURL( string filename)
    {
        if ( Application.platform == RuntimePlatform.Android ){
			return "file://"+Application.persistentDataPath + "/" + filename;
        }
        else if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
        string currentIosDataPath = Application.persistentDataPath;
        // On iOS the last path segment is cut off, so …/App/Documents becomes …/App and the files
        // sit beside Documents.
        currentIosDataPath = "file://" + currentIosDataPath.Substring(0, currentIosDataPath.LastIndexOf('/'));
        
        return Path.Combine(currentIosDataPath, filename);
    }
		else{
			// Android and desktop differ only in the number of slashes after file:.
			return "file:///"+Application.persistentDataPath + "/" + filename;
		}
    }

    /// <summary>
    /// Gets the local path for the file for steam use.  
    /// </summary>
    /// <param name="filename">Filename.</param>
    public static string pathForFileSteamUse(string filename, bool needPathBegin = true)
    {
        // Uses the same folders as pathForWWWURL but without the file: prefix, for FileStream and
        // File calls.
        if ( Application.platform == RuntimePlatform.Android ){
			return Application.persistentDataPath + "/" + filename;
        }
        else if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
        string currentIosDataPath = Application.persistentDataPath;
        currentIosDataPath = currentIosDataPath.Substring(0, currentIosDataPath.LastIndexOf('/'));
        
        return Path.Combine(currentIosDataPath, filename);
    }
		else{
			return Application.persistentDataPath + "/" + filename;
		}
    }
}
