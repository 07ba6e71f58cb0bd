/*
 * Brings the local DLC folders in line with the server's file list. mainFlow resets state, scans
 * the eight known folders and hashes each file with MD5, then downloads version.txt and parses it
 * into folder, file and hash records. compareVersion creates and deletes folders and files to
 * match the server list and queues every missing or changed file. Downloads run one at a time, and
 * each successful one starts the next. Progress text and a 0–1 fraction are pushed by Update into
 * the update page's label and slider, and updateFinished turns true when the queue is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using UnityEngine;

public class LoginUseCheckDLC : MonoBehaviour
{
    public LoginUseMainFlow gfc;
    
    /// <summary>
    /// Only these folder names are scanned locally, so a local folder outside this set is never
    /// compared or deleted.
    /// </summary>
    private string[] folders = { "duck", "egg", "icon_egg", "icon_food", "icon_item", "nest", "sound", "txt" };
    public List<string> folderList;
    public List<string> oldFolderList;
    /// <summary>
    /// One row per server record: column 0 is the folder, column 1 the file name and column 2 the
    /// MD5 hash as given by version.txt. oldFileList has the same layout for local files.
    /// </summary>
    public string[,] fileList;
    public string[,] oldFileList;
    /// <summary>
    /// These are parallel queues: index i of the file-name list belongs with index i of the folder
    /// list, and both are consumed from the front.
    /// </summary>
    public List<string> fileNeedToUpdateFileName = new List<string>();
    public List<string> fileNeedToUpdateFolder = new List<string>();
    public string localPath;

    private bool updateFinished;
    private string output;
    /// <summary>
    /// Holds the queue length when comparison finished; the percentage is computed against it while
    /// the queue shrinks.
    /// </summary>
    private int totalDownloadFileNumber;
    private float processBarPercentage;

    public GameObject ProgressBar;

    void Start()
    {
        gfc = GameObject.Find("GameFlowControl").GetComponent<LoginUseMainFlow>();
        init();
    }

    /// <summary>
    /// mainFlow calls this again, so a repeat run starts from empty lists and a false
    /// updateFinished.
    /// </summary>
    private void init()
    {
        output = string.Empty;
        localPath = Application.persistentDataPath;
        updateFinished = false;
        totalDownloadFileNumber = 0;
        processBarPercentage = 0.0f;
        folderList.Clear();
        oldFolderList.Clear();
        fileNeedToUpdateFileName.Clear();
        fileNeedToUpdateFolder.Clear();
        fileList = null;
        oldFileList = null;
    }

    public bool getUpdateFinished()
    {
        return updateFinished;
    }

    
    public IEnumerator mainFlow()
    {
        init();
        // The local scan must finish first, because compareVersion, reached from the server step,
        // reads oldFileList and oldFolderList.
        yield return StartCoroutine(getLocalVersion());
        yield return StartCoroutine(getServerVersion());
    }

    private IEnumerator getLocalVersion()
    {
        output = LanguageSetting.getString("login_update_gettingfile");
        yield return new WaitForSeconds(1.0f);
        getLocalFolder();
        getLocalFile();
    }

    public string getOutput()
    {
        return output;
    }
    
    public bool getUpdateFinish()
    {
        return updateFinished;
    }

    public float getProcessBarPercentage()
    {
        return processBarPercentage;
    }

    private IEnumerator getServerVersion()
    {
        yield return StartCoroutine(getVersionDetail());
    }

    private IEnumerator getVersionDetail()
    {
        output = LanguageSetting.getString("login_update_connecting");
        string url = Master.DLCURL + "download/version.txt";
        WWW w = null;
        w = new WWW(url);
        yield return w;

        if (string.IsNullOrEmpty(w.error))
        {
            string res = w.text.Trim();
            // version.txt is split into records, and each record is then split by the "file"
            // symbol into folder, file name and hash.
            string[] splited = SplitUtility.SplitStringByDefaultSymbol(res);
            List<string[]> records = new List<string[]>();
            for (int a = 0; a < splited.Length; a++)
            {
                string[] fileRecordData = SplitUtility.GetStringListFrom(splited[a].Trim(), "file");
                // Records whose folder or file name is not a single plain segment are dropped, so
                // names cannot contain separators or be "." or "..". The hash field is not
                // checked.
                if (!isPlainName(fileRecordData[0]) || !isPlainName(fileRecordData[1]))
                {
                    continue;
                }
                bool recordExist = false;
                for (int b = 0; b < folderList.Count; b++)
                {
                    if (folderList[b].Equals(fileRecordData[0]))
                    {
                        recordExist = true;
                        break;
                    }
                }
                // folderList collects each distinct folder once, in order of first appearance.
                if (!recordExist) { folderList.Add(fileRecordData[0]); }
                records.Add(fileRecordData);
            }
            fileList = new string[records.Count, 3];
            for (int a = 0; a < records.Count; a++)
            {
                fileList[a, 0] = records[a][0];
                fileList[a, 1] = records[a][1];
                fileList[a, 2] = records[a][2];
            }
            compareVersion();
        }
        else
        {
            output = LanguageSetting.getString("login_update_404");
        }
    }

    private bool isPlainName(string name)
    {
        // Example: "duck" passes, while "", ".", "..", "a/b" and "a\b" fail, as does any name with
        // a character from Path.GetInvalidFileNameChars.
        if (string.IsNullOrEmpty(name) || name == "." || name == "..") { return false; }
        return name.IndexOfAny(new char[] { '/', '\\' }) < 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }

    private void compareVersion()
    {
        output = LanguageSetting.getString("login_update_comparing");
        folderHandler();
        fileHandler();
        // The total is fixed here so DownloadDLC can measure progress as the queue empties.
        totalDownloadFileNumber = fileNeedToUpdateFileName.Count;
        if (fileNeedToUpdateFileName.Count == 0 )
        {
            // With nothing to fetch, the update finishes at once with no message.
            StartCoroutine(finishUpdating(0.0f,string.Empty));
        }
        else
        {
            // Off a local-area connection the download waits for the user. A yes on the confirm
            // panel reaches startDLC through LoginUseMainFlow.waitResponse, and a no leaves the
            // queue untouched.
            if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork )
            {
                gfc.phm.setWhichConfirmActionIsWaiting("login_asking_request_wifi");
                gfc.phm.showPanel(false, false, false, true, LanguageSetting.getString("login_dlc_no_wifi_asking"));
            }
            else
            {
                startDLC();
            }
        }
    }

    public void startDLC()
    {
        dlcProgressBarOnOff(true);
        DownloadDLC();
    }
    
    private void getLocalFolder()
    {
        for (int a = 0; a < folders.Length; a++)
        {
            if (Directory.Exists(SaveAndLoadUtility.pathForFileSteamUse(folders[a])))
            {
                oldFolderList.Add(folders[a]);
            }
        }
       
    }

    private void getLocalFile()
    {
        int allFileCount = 0;
        List<string> tempFileDetailList = new List<string>();
        for (int a = 0; a < oldFolderList.Count; a++)
        {
            DirectoryInfo tempDirinfo = new DirectoryInfo(SaveAndLoadUtility.pathForFileSteamUse(oldFolderList[a]));
            FileInfo[] tempFileInfoArray = tempDirinfo.GetFiles("*");
            allFileCount = allFileCount + tempFileInfoArray.Length;
            foreach (FileInfo tempFileInfo in tempFileInfoArray)
            {
                tempFileDetailList.Add(oldFolderList[a]);
                tempFileDetailList.Add(tempFileInfo.Name);
                tempFileDetailList.Add(GetMd5HashFromFile(tempFileInfo.FullName));
            }
        }
        // tempFileDetailList holds flat triples, so 2 files give 6 entries and a 2-row array.
        oldFileList = new string[tempFileDetailList.Count / 3, 3];
        for ( int a = 0 ; a < (tempFileDetailList.Count / 3) ; a++ )
        {
            oldFileList[a, 0] = tempFileDetailList[(a * 3) + 0];
            oldFileList[a, 1] = tempFileDetailList[(a * 3) + 1];
            oldFileList[a, 2] = tempFileDetailList[(a * 3) + 2];
        }

    }

    private void folderHandler()
    {
        for (int a = 0; a < folderList.Count; a++)
        {
            // Server folders missing locally are created before any download writes into them.
            if (!Directory.Exists(SaveAndLoadUtility.pathForFileSteamUse(folderList[a])))
            {
                Directory.CreateDirectory(SaveAndLoadUtility.pathForFileSteamUse(folderList[a]));
            }
        }
        for (int a = 0; a < oldFolderList.Count; a++)
        {
            bool isExistInNewList = false;
            for (int b = 0; b < folderList.Count; b++)
            {
                if (folderList[b] == oldFolderList[a] || folderList[b].Equals(oldFolderList[a]))
                {
                    isExistInNewList = true;
                    break;
                }
            }

            if (!isExistInNewList)
            {
                // Local folders that the server no longer lists are removed together with their
                // contents.
                Directory.Delete(SaveAndLoadUtility.pathForFileSteamUse(oldFolderList[a]),true);
            }
        }
        
    }

    private void fileHandler()
    {
        for (int a = 0; a < (fileList.Length / 3); a++)
        {
            bool fileNameExisted = false;
            bool md5Equal = false;
            for (int b = 0; b < (oldFileList.Length / 3); b++)
            {
                if ( (fileList[a,0] == oldFileList[b,0] || fileList[a,0].Equals(oldFileList[b,0])) && (fileList[a,1] == oldFileList[b,1] || fileList[a,1].Equals(oldFileList[b,1])) )
                {
                    fileNameExisted = true;
                    // Hashes compare as ordinal strings, so a server hash only matches when
                    // written in the same lowercase hex form that GetMd5HashFromFile produces.
                    if (fileList[a, 2] == oldFileList[b, 2] || fileList[a, 2].Equals(oldFileList[b, 2])) { md5Equal = true; }
                    break;
                }
            }

            // A server record is queued when no local row has the same folder and name, or when
            // the matching row's hash differs. Examples are a new file, or "duck/a.png" with a
            // changed hash.
            if ( (!fileNameExisted) || (!md5Equal) )
            {
                fileNeedToUpdateFolder.Add(fileList[a,0]);
                fileNeedToUpdateFileName.Add(fileList[a, 1]);
            }
        }

        for (int a = 0; a < (oldFileList.Length / 3); a++)
        {
            bool existInNewList = false;
            for (int b = 0; b < (fileList.Length / 3); b++)
            {
                if ( (fileList[b, 0] == oldFileList[a, 0] || fileList[b,0].Equals(oldFileList[a,0])) && (fileList[b,1] == oldFileList[a,1] || fileList[b,1].Equals(oldFileList[a,1])))
                {
                    existInNewList = true;
                    break;
                }
            }

            if ( ! existInNewList )
            {
                // Local files absent from the server list are deleted, even in folders that stay;
                // those in folders that folderHandler removed are already gone.
                string oldFilePath = SaveAndLoadUtility.pathForFileSteamUse(oldFileList[a, 0] + "/" + oldFileList[a, 1]);
                if (File.Exists(oldFilePath))
                {
                    File.Delete(oldFilePath);
                }
            }
        }
    }
      
    private void DownloadDLC()
    {
        // Worked example: with 4 files queued, the first call shows 0%, the call after one
        // download shows (4−3)/4 = 25%, and the last call, with an empty queue, shows 100%.
        output = (( (int) ( ( (float) (totalDownloadFileNumber - fileNeedToUpdateFileName.Count) / (float) totalDownloadFileNumber ) * 100 ) ).ToString() + "%");
        processBarPercentage = (float)(totalDownloadFileNumber - fileNeedToUpdateFileName.Count) / (float)totalDownloadFileNumber;
        if (fileNeedToUpdateFileName.Count == 0)
        {
            StartCoroutine(finishUpdating(1.0f, LanguageSetting.getString("login_update_finish")));
        }
        else
        {
            string url = Master.DLCURL + "download/" + fileNeedToUpdateFolder[0]+ "/" + fileNeedToUpdateFileName[0] ;
            // The coroutine runs until it yields on its request, so these removals happen before
            // its completion calls DownloadDLC again. The next call then sees the next file at
            // index 0.
            StartCoroutine(DownLoad(url, fileNeedToUpdateFolder[0], fileNeedToUpdateFileName[0]));
            fileNeedToUpdateFolder.RemoveAt(0);
            fileNeedToUpdateFileName.RemoveAt(0);
        }
    }

    
    private IEnumerator DownLoad(string url, string folder, string fileName)
    {
        Debug.Log("url: " + url);
        WWW w = null;
        w = new WWW(url);
        yield return w;
        if (string.IsNullOrEmpty(w.error))
        {
            string filePath = SaveAndLoadUtility.pathForFileSteamUse(folder + "/" + fileName);
            Debug.Log("filePath " + filePath);
            // FileMode.Create overwrites an existing local copy of a changed file.
            var stream = new FileStream(filePath, FileMode.Create);
            stream.Write(w.bytes, 0, w.bytes.Length);
            stream.Flush();
            stream.Close();
            w.Dispose();
            // Each successful download starts the next one, so files are fetched strictly in queue
            // order.
            DownloadDLC();
        }
        else
        {
            Debug.Log(w.error);
            w.Dispose();
            // After a failed download no further file is requested and updateFinished stays false,
            // leaving this text on screen.
            output = LanguageSetting.getString("login_update_404_specific");
        }
    }
      
    private IEnumerator finishUpdating(float waitTime,string _output)
    {
        Debug.Log("Finished downloading DLC");
        output = _output;
        processBarPercentage = 1;
        // The message and a full bar stay visible for waitTime seconds before being cleared.
        yield return new WaitForSeconds(waitTime);
        output = string.Empty;
        dlcProgressBarOnOff(false);
        updateFinished = true;
    }

    private string GetMd5HashFromFile(string _file)
    {
        //哪個檔案
        FileStream fs = new FileStream(_file, FileMode.Open);

        MD5 md5 = new MD5CryptoServiceProvider();
        //Computes the hash value for the specified Stream object.
        //用指定的 stream 物件，計算雜湊值
        byte[] hash = md5.ComputeHash(fs);

        fs.Close();

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, giving a 32-character string for the
            // 16-byte MD5 hash.
            sb.Append(hash[i].ToString("x2"));
        }
        return sb.ToString();
    }

    private void dlcProgressBarOnOff(bool on)
    {
        ProgressBar.SetActive(on);
    }

    private void Update()
    {
        // The slider and label follow the download state only while the update page is shown.
        if (gfc.phm.checkIsTargetPage((int)LoginUseMainFlow.pageState.update))
        {
            ProgressBar.GetComponent<UISlider>().value = getProcessBarPercentage();
            gfc.UpdatePanel.transform.Find("Label").GetComponent<UILabel>().text = getOutput();
        }
    }
}
