/*
 * Sends the login scene's account requests to the server as coroutines. Each one joins a command
 * word and its arguments with semicolons, encrypts the string with SecurityUtility.encrypt, posts
 * it as the form field "action" and waits for LoadWWWUtility.loadWWWwithForm to return the
 * response through a callback. The single finish flag is cleared when each request starts and set
 * when it ends, so callers poll getFinish to learn when it is done. transfer and register save the
 * raw response, while checkLoginInfo and login parse its "data" part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginRequestInterface : MonoBehaviour
{
    /// <summary>
    /// Every request sets this back to false on entry and to true once its response has been
    /// handled.
    /// </summary>
    private bool finish;
    public LoginUseMainFlow gfc;

    void Start()
    {
        finish = false;
        gfc = GameObject.Find("GameFlowControl").GetComponent<LoginUseMainFlow>();
    }
    
    public bool getFinish()
    {
        return finish;
    }

    public IEnumerator transfer(string id , string code)
    {
        finish = false;
        string url = Master.URL + "transfer.php";
        string send_data = "transfer;"+id+";"+code;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));
        string res = string.Empty;
        // The callback is the only writer of res. Only a null from it skips the save below, so an
        // empty response still reaches SaveAndLoadUtility.Save.
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, delegate (string value)
        {
            res = value;
        }));
        if (res != null)
        {
            SaveAndLoadUtility.Save(res);
        }
        finish = true;
    }

    public IEnumerator register(string name)
    {
        finish = false;
        string url = Master.URL + "register.php";
        string send_data = "register;";
        send_data += name;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));
        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, delegate (string value)
        {
            res = value;
        }));
        if (res != null)
        {
            SaveAndLoadUtility.Save(res);
        }
        finish = true;
    }

    
    public IEnumerator checkLoginInfo()
    {
        finish = false;
        // This request goes to SERVURL, while the other requests use Master.URL, which this method
        // overwrites from the response.
        string url = Master.SERVURL + "logincheck.php";
        string send_data = string.Empty ;
        // Missing values are sent as "0000": with ID null, KEY "k", VERSION "v" and an empty
        // DLC_VERSION the string is "logincheck;0000;k;v;0000".
        send_data = "logincheck;" + (DataMaster.ID == null ? "0000" : DataMaster.ID) + ";" + (DataMaster.KEY == null ? "0000" : DataMaster.KEY) + ";" + Master.VERSION + ";" + ((Master.DLC_VERSION == null || Master.DLC_VERSION.Equals(string.Empty))  ? "0000" : Master.DLC_VERSION );
        Debug.Log("logincheck: " + Master.VERSION);
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));
        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, delegate (string value)
        {
            res = value;
        }));
        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");
            // The "dlc" list holds the base URL for later requests, the DLC download URL and the
            // server's DLC code, in that order.
            string[] DLC_DATA = SplitUtility.GetStringListFrom(tempdata, "dlc");
            Master.URL = DLC_DATA[0];
            Master.DLCURL = DLC_DATA[1];
            gfc.LoginCheckStatus = SplitUtility.GetStringFrom(tempdata, "status");
            gfc.LoginDlcTmpCode = DLC_DATA[2];
            // This is started after LoginCheckStatus and LoginDlcTmpCode are set, because it
            // compares the stored DLC version against LoginDlcTmpCode.
            StartCoroutine(gfc.LoginCheckDlcCode());
        }
        finish = true;
    }

    public IEnumerator login()
    {
        finish = false;
        string url = Master.URL + "login.php";
        string loadTmp = SaveAndLoadUtility.LoadOtherTxt("tmp");
        // The local "tmp" text, or "none" when LoadOtherTxt returns null, is Base64-encoded from
        // UTF-8, so no semicolon from it can split the command string.
        byte[] bytesToEncode = Encoding.UTF8.GetBytes( ( loadTmp == null ? "none" : loadTmp ) );
        string encodedText = Convert.ToBase64String(bytesToEncode);
        string send_data = "login;" + Master.VERSION + ";" + Master.DLC_VERSION + ";" + DataMaster.ID + ";" + DataMaster.KEY + ";" + encodedText;
        Debug.Log("login: " + Master.VERSION + ";" + Master.DLC_VERSION);
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));
        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, delegate (string value)
        {
            res = value;
        }));
        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");
            // Only the "data" part of the response is kept, in DataMaster.
            DataMaster.LoginServerDataFromLoginPage = tempdata;
        }
        finish = true;
    }
}
