/*
 * Runs the login scene as a state machine polled every frame. Awake replaces any existing
 * DataMaster object with a fresh copy of the prefab. Start requires a Master object and reloads
 * scene 0 otherwise; then it looks up the sibling LoginIEnumAction, LoginRequestInterface and
 * LoginUseCheckDLC components on GameFlowControl and writes the localized label texts. Each Update
 * advances the login check, the DLC update and the account step through one-shot flags, resolves
 * confirm-panel answers by the waiting action key, and shows the panels that belong to
 * phm.pageState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginUseMainFlow : MonoBehaviour
{
    public PageHandleMaster phm;

    public GameObject DataMasterGameObject;

    /// <summary>
    /// Values are cast to int for phm, whose pageState and page checks work on integers.
    /// </summary>
    public enum pageState
    {
        empty = 0,
        login = 1,
        update = 2,
        reg = 3,
        transfer = 4,
        accept = 5
    }

    public GameObject BgPanel;
    public GameObject LogoPanel;
    public GameObject LoginPanel;
    public GameObject UpdatePanel;
    public GameObject InputPanel;
    public GameObject TransferPanel;
    public GameObject AcceptPanel;

    /// <summary>
    /// Start resets each flag, and afterwards the flags are only ever set to true, so each stage of
    /// process runs once per scene load.
    /// </summary>
    public bool checkDataMasterPass;
    public bool checkDlcStart;
    public bool checkDlcFinish;
    public bool accountCheckStart;

    public LoginIEnumAction ienum_action;
    public LoginRequestInterface req_interface;
    public LoginUseCheckDLC check_dlc;

    /// <summary>
    /// LoginRequestInterface.checkLoginInfo fills these from the server response: the account
    /// status ("pass" and "fail" are handled) and the server's DLC code.
    /// </summary>
    public string LoginCheckStatus;
    public string LoginDlcTmpCode;



    void Awake()
    {
        checkingDataMaster();
    }

    private void checkingDataMaster()
    {
        // A DataMaster left from before is destroyed first, so the scene works with a new
        // instance. The name is copied from the prefab because Instantiate appends "(Clone)".
        if (GameObject.Find("DataMaster") != null) { Destroy(GameObject.Find("DataMaster")); }
        GameObject TempObj = Instantiate(DataMasterGameObject) as GameObject;
        TempObj.name = DataMasterGameObject.name;
    }

    private void checkingMaster()
    {
        if (GameObject.Find("Master") == null)
        {
            // Without Master the scene reloads from index 0 and checkDataMasterPass stays false,
            // so Start skips setup and process never starts the flow.
            SceneManager.LoadScene(0);
            return;
        }
        checkDataMasterPass = true;
        SoundSetting.setupBGM("bgm_login", false, 0.8f);
        Master.sfm.getStageExtraDetail();
        Master.sfm.clear();
    }

    // Use this for initialization
    void Start()
    {
        checkDataMasterPass = false;
        accountCheckStart = false;
        checkDlcStart = false;
        checkDlcFinish = false;
        LoginCheckStatus = null;
        checkingMaster();
        if (checkDataMasterPass)
        {
            alocatePanelAndScript();
        }
        // holdingFunction is handed to phm as the alert-waiting callback even when setup was
        // skipped.
        phm.setAlertWaitingFunction(new Action(holdingFunction));
    }

    private void alocatePanelAndScript()
    {
        ienum_action = GameObject.Find("GameFlowControl").GetComponent<LoginIEnumAction>();
        req_interface = GameObject.Find("GameFlowControl").GetComponent<LoginRequestInterface>();
        check_dlc = GameObject.Find("GameFlowControl").GetComponent<LoginUseCheckDLC>();
        applyLang();
        phm.launchFadeCoverPanel();
        
        // Only the background panel is on at first; panelToggle takes over from the next frame.
        panelOnOff(true, false, false, false, false, false, false);
    }

    private void applyLang()
    {
        phm.ConfirmPanel.transform.Find("ConfirmButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("confirm_panel_confirm_btn_text");
        phm.ConfirmPanel.transform.Find("CancelButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("confirm_panel_cancel_btn_text");

        TransferPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("login_transfer_title");
        TransferPanel.transform.Find("IdInput/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_transfer_default_input_id");
        TransferPanel.transform.Find("PwInput/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_transfer_default_input_code");
        TransferPanel.transform.Find("BackButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_transfer_back_btn_text");
        TransferPanel.transform.Find("TransferConfirmButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_transfer_confirm_btn_text");
        TransferPanel.transform.Find("WarningLabel").GetComponent<UILabel>().text = LanguageSetting.getString("login_transfer_warning_text");

        AcceptPanel.transform.Find("AcceptButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_accept_agree");
        AcceptPanel.transform.Find("DeclineButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_accept_disagree");
        AcceptPanel.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_accept_title");

        InputPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("login_reg_title");
        InputPanel.transform.Find("OkButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_reg_confirm_btn_text");
        InputPanel.transform.Find("TransferButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_reg_go_transfer_btn_text");
        InputPanel.transform.Find("Input/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_reg_default_input_name");
        InputPanel.transform.Find("DescLabel").GetComponent<UILabel>().text = LanguageSetting.getString("login_reg_desc_text");
    }
    // Update is called once per frame
    void Update()
    {
        process();
        waitResponse();
        panelToggle();
        FadePanelToggle();
        LogoDisplayToggle();
    }

    private void waitResponse()
    {
        if (phm.startToWaitResponse)
        {
            if (phm.confirmNoClicked)
            {
                phm.confirmNoClicked = false;
                phm.confirmYesClicked = false;
                phm.startToWaitResponse = false;
                // On a no, the pending action is discarded and showPanel is called with every flag
                // false.
                phm.setWhichConfirmActionIsWaiting(string.Empty);
                phm.showPanel(false, false, false, false, string.Empty);
            }
            else if (phm.confirmYesClicked)
            {
                phm.confirmNoClicked = false;
                phm.confirmYesClicked = false;
                // The answer flags are cleared before dispatch, so the same click is not handled
                // again next frame.
                phm.startToWaitResponse = false;

                switch (phm.whichConfirmActionIsWaiting)
                {
                    case "login_asking_request_wifi":
                        phm.showPanel(false, false, false, false, string.Empty);
                        // This answers the no-Wi-Fi question asked by
                        // LoginUseCheckDLC.compareVersion.
                        check_dlc.startDLC();
                        break;
                    case "login_asking_transfer_confirm":
                        phm.showPanel(false, false, true, false, string.Empty);
                        // The ID and code are read again from the transfer labels at the moment of
                        // confirmation.
                        StartCoroutine(ienum_action.WaitToTransferData(TransferPanel.transform.Find("IdInput/Label").GetComponent<UILabel>().text.Trim(),
                            TransferPanel.transform.Find("PwInput/Label").GetComponent<UILabel>().text.Trim()));
                        break;
                }
                phm.setWhichConfirmActionIsWaiting(string.Empty);
            }
        }
    }

    public void holdingFunction()
    {
        switch (phm.whichAlertActionIsWaiting)
        {
            // After a successful registration, the flow continues as the "pass" branch of
            // HandlePlayerAccount does.
            case "login_reg_success_after_behavior":
                phm.showPanel(false, false, true, false, string.Empty);
                DataMaster.DuckAudioData.LoadSound();
                StartCoroutine(ienum_action.WaitToGetLogin());
                break;
        }
    }

    private void process()
    {
        if (checkDataMasterPass && phm.getBeginMaskFadeOutFinished())
        {

            // Step 1 starts once the opening fade has finished and the page is still empty.
            if (phm.checkIsTargetPage((int)pageState.empty) && !checkDlcStart)
            {
                phm.showPanel(false, false, true, false, string.Empty);
                LoadExternalDataUtility.getID();
                StartCoroutine(ienum_action.WaitToCheckLoginInfo());
                checkDlcStart = true;
            }

            // Step 2 commits the server's DLC code as the local version and saves, but only after
            // LoginUseCheckDLC reports completion. When the codes already matched,
            // LoginCheckDlcCode set checkDlcFinish itself and this step is skipped.
            if (checkDlcStart && check_dlc.getUpdateFinished() && !checkDlcFinish)
            {
                checkDlcFinish = true;
                Master.DLC_VERSION = LoginDlcTmpCode;
                SaveAndLoadUtility.SaveAll(string.Empty);
            }


            // Step 3 needs both earlier steps, so account handling waits for the DLC check or
            // update to end.
            if (checkDlcStart && checkDlcFinish && !accountCheckStart)
            {
                accountCheckStart = true;
                HandlePlayerAccount();
            }
            
        }
    }

    /// <summary>
    /// Parameters follow the panel order below and default to false, so panelOnOff(true) passes
    /// true only for BgPanel.
    /// </summary>
    private void panelOnOff(bool setBgPanel = false, bool setLogoPanel = false, bool setLoginPanel = false, bool setUpdatePanel = false, bool setInputPanel = false, bool setInheritancePanel = false, bool setAcceptPanel = false)
    {
        phm.checkPanelOnOff(BgPanel, setBgPanel);
        phm.checkPanelOnOff(LogoPanel, setLogoPanel);
        phm.checkPanelOnOff(LoginPanel, setLoginPanel);
        phm.checkPanelOnOff(UpdatePanel, setUpdatePanel);
        phm.checkPanelOnOff(InputPanel, setInputPanel);
        phm.checkPanelOnOff(TransferPanel, setInheritancePanel);
        phm.checkPanelOnOff(AcceptPanel, setAcceptPanel);
    }

    private void panelToggle()
    {
        // Example: the update page passes true for BgPanel and UpdatePanel and false for the rest.
        switch (phm.pageState)
        {
            case (int)pageState.empty:
                panelOnOff(true);
                break;
            case (int)pageState.login:
                panelOnOff(true, true, true);
                break;
            case (int)pageState.update:
                panelOnOff(true, false, false, true);
                break;
            case (int)pageState.reg:
                panelOnOff(true, false, false, false, true);
                break;
            case (int)pageState.transfer:
                panelOnOff(true, false, false, false, false, true);
                break;
            case (int)pageState.accept:
                panelOnOff(true, false, false, false, false, false, true);
                break;
        }
    }

    private void FadePanelToggle()
    {
        phm.fadePanel(phm.FadeBgPanel, "out");
    }

    private void LogoDisplayToggle()
    {
        // The background logo is hidden only on the accept page.
        if (phm.checkIsTargetPage((int)pageState.accept))
        {
            BgPanel.transform.Find("LogoTexture").gameObject.SetActive(false);
        }
        else
        {
            BgPanel.transform.Find("LogoTexture").gameObject.SetActive(true);
        }
    }

    public IEnumerator LoginCheckDlcCode()
    {
        // Example: a stored "A" with server "A" means no update, and checkDlcFinish is set after
        // one frame. A stored "B" or null means the update page and a full DLC check, finished
        // later by step 2 of process.
        if (Master.DLC_VERSION != null && Master.DLC_VERSION.Equals(LoginDlcTmpCode))
        {
            Debug.Log("SERVER DLC CODE MATCH");
            yield return null;
            Master.DLC_VERSION = LoginDlcTmpCode;
            checkDlcFinish = true;
        }
        else
        {
            Debug.Log("SERVER DLC CODE NOT MATCH, DO DLC");
            phm.gotoPage((int)LoginUseMainFlow.pageState.update, true);
            yield return StartCoroutine(check_dlc.mainFlow());
        }
    }

    private void HandlePlayerAccount()
    {
        Debug.Log(LoginCheckStatus);
        // Any status other than "fail" or "pass" leaves the scene waiting.
        if (LoginCheckStatus.Equals("fail"))
        {
            phm.showPanel(false, false, false, false, string.Empty);
            phm.gotoPage((int)LoginUseMainFlow.pageState.accept, true);
        }
        else if (LoginCheckStatus.Equals("pass"))
        {
            phm.showPanel(false, false, true, false, string.Empty);
            DataMaster.DuckAudioData.LoadSound();
            StartCoroutine(ienum_action.WaitToGetLogin());
        }
    }
}
