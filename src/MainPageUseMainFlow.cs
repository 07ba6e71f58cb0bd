/*
 * Drives the main game scene. On load it checks that the persistent Master and DataMaster objects
 * exist and goes back to scene 0 if either is missing. It also parses locally saved text into
 * shop, duck, player, class_shit and tutorial state, and collects the sibling components that show
 * each panel. Each frame, Update runs process, waitResponse and panelToggle in that order, so a
 * data refresh happens before confirm replies are handled and before panels are switched. The
 * current page number lives on phm. panelToggle maps that number every frame to which panels are
 * active, which animate in or out, and which background is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainPageUseMainFlow : MonoBehaviour
{

    /// <summary>
    /// Holds the page state, the confirm-dialog flags and the panel switching helpers. Start and
    /// every Update use it with no null check, so it has to be set in the Inspector before the
    /// scene runs.
    /// </summary>
    public PageHandleMaster phm;

    public GameObject DataMasterGameObject;

    /// <summary>
    /// Must contain a child named Background with a UITexture, because ChangeBackground swaps that
    /// texture.
    /// </summary>
    public GameObject BgPanel;
    public GameObject MaskPanel;

    /// <summary>
    /// BaseButtonToggle looks up four buttons under this object's TopPanel child by path, so those
    /// child names must stay as written there.
    /// </summary>
    public GameObject BasePanel;
      /// <summary>
      /// Shown or hidden only through setBlockPanel. panelToggle never touches it, so it keeps
      /// whatever state it was last given.
      /// </summary>
      public GameObject BlockPanel;
      public GameObject BaseTopPanel;
      public GameObject BaseBottomPanel;

    /// <summary>
    /// panelToggle does not switch or animate MaskPanel, BasePanel, BlockPanel, BaseBottomPanel,
    /// GotDuckPanel, DuckDataPanel, AskFoodPanel, SellPanel, DuckDetailPanel, GotEggPanel or
    /// TutorialPanel. Every other panel listed here is set each frame by panelOnOff, and most of
    /// them also by panelEffect.
    /// </summary>
    public GameObject OtherPanel;
      public GameObject AcceptPanel;
      public GameObject TransInfoPanel;
      public GameObject SellRecordPanel;
      public GameObject RankPanel;
      public GameObject AtlasPanel;
      public GameObject DrawPanel;
      public GameObject BuyItemPanel;
      public GameObject PurchasePanel;
      public GameObject GotDuckPanel;
      public GameObject QrCodeScanPanel;
      public GameObject QrCodeGenPanel;
      public GameObject MainPanel;
      public GameObject DuckPanel;
      public GameObject DuckDataPanel;
      public GameObject AskFoodPanel;
      public GameObject SellPanel;
      public GameObject DuckDetailPanel;
      public GameObject EggPanel;
      public GameObject IncubateSelectDuckPanel;
      public GameObject GotEggPanel;
      public GameObject SellAnimPanel;
      public GameObject NoticePanel;
      public GameObject TutorialPanel;
      public GameObject IncubateSendPanel;
      public GameObject IncubateReceivePanel;

    /// <summary>
    /// Becomes true once an object named DataMaster is found. Until then, process repeats the check
    /// every frame. OnApplicationPause only reloads a scene after this flag is true.
    /// </summary>
    public bool checkDataMasterPass;
    /// <summary>
    /// Start sets this flag so the first frame runs updateData. process clears it before calling
    /// updateData, so each time it is set true again exactly one more refresh runs.
    /// </summary>
    public bool mainFlowNeedUpdate;

    /// <summary>
    /// These component fields are filled in Start with GetComponent on this same GameObject. A
    /// component that is not attached here leaves its field null, and the first call through that
    /// field then throws.
    /// </summary>
    public MainPageIEnumAction ienum_action;
    public MainPageRequestInterface req_interface;
    public MainPageUseBaseDataShow mpubds;
    public MainPageUseButtonAction mpuba;
    public MainPageUseOtherShow mpuos;
    public MainPageUseRecordShow mpurs;
    public MainPageUseStockShow mpustocks;
    public MainPageUseSellRecordShow mpusrs;
    public MainPageUseRankShow mpuranks;
      public MainPageUseDrawShow mpuds;
      public MainPageUseItemShopShow mpuiss;
      public MainPageUseBuyCoinShow mpubcs;
      public MainPageUseGotDuckShow mpugus;
      public MainPageUseIncubateShow mpuincubates;
      public MainPageUseAtlasShow mpuas;
      public MainPageUseGrowingDuckDetailShow mpugdds;
      public MainPageUseCentralProcess mpucp;
      public MainPageUseAskFoodShow mpafs;
      public MainPageUseAskUseItemShow mpuauis;
      public MainPageUseSellShow mpusells;
      public MainPageUseAtlasDuckDetailShow mpuadds;
      public MainPageUseEggPanelShow mpueggps;
      public MainPageUseIncubateSelectDuckShow mpuisds;
      public MainPageUseGotEggShow mpuges;
      public MainPageUseAnimShow mpuanims;
      public MainPageUseNoticePanelShow mpunps;
      public MainPageUseTutorialTextShow mputts;
      public MainPageUseTutorialShow mpututs;
      public MainPageUseIncubateSendShow mpuisends;
      public MainPageUseIncubateReceiveShow mpuireceives;
      public QrCodeGen qrgen;
      public QrCodeScan qrscan;

    /// <summary>
    /// Page numbers stored as integers in phm.pageState, with empty = 0 and the trailing comments
    /// giving each member's value. Reordering or inserting members changes those integers for every
    /// caller of phm.gotoPage. transfer is the only member with no case in panelToggle, so on that
    /// page panels stay as the previous page left them.
    /// </summary>
    public enum pageState
    {
        empty, 
        main, //1
        other, //2
        accept, //3
        transfer, //4
        transinfo, //5
        record, //6
        atlas,  //7
        sellrecord, //8
        rankowner, //9
        rankseller, //10
        rankeachpet, //11
        stock, //12
        draw, //13
        itemshop, //14
        purchase, //15
        qrcodescan, //16
        qrcodegen, //17
        qrrelate, //18
        egg, //19
        incubateselect, //20
        ufoanimshow, //21
        notice, //22
        incubatesend, //23
        incubatereceive, //24
    }

    /// <summary>
    /// Record containers created fresh in Start. splitLocalData fills class_shoprl and class_shit,
    /// and SaveTmpData writes class_shit, class_duck and class_egg back to the tmp file.
    /// </summary>
    public SellRecordList class_srl;
    public RankRecordSys class_rrs;
    public DrawRecordList class_drl;
    public ShopRecordList class_shoprl;
    public FoodDataList class_fdl;
    public DuckDataList class_duck;
    public EggRecordList class_egg;
    public ShitRecord class_shit;

    /// <summary>
    /// ChangeBackground maps key bg to TextureBg1, bg1 to TextureBg2 and bg2 to TextureBg3. The
    /// digit in each key is therefore one lower than the digit in its texture's field name.
    /// </summary>
    public Texture2D TextureBg1;
    public Texture2D TextureBg2;
      public Texture2D TextureBg3;
    /// <summary>
    /// Holds the background key applied last. It is emptied in Start so that the first
    /// ChangeBackground call always assigns a texture.
    /// </summary>
    public string curTexture;
    public float H_MovementRangeMax = 0.5f;
    public float H_MovementRangeMin = -0.5f;
    public float V_MovementRangeMax = 0.3f;
    public float V_MovementRangeMin = -0.5f;

    public float Drag_H_MovementRangeMax = 0.5f;
    public float Drag_H_MovementRangeMin = -0.5f;
    public float Drag_V_MovementRangeMax = 0.3f;
    public float Drag_V_MovementRangeMin = -0.5f;

    /// <summary>
    /// Last value Unity passed to OnApplicationPause.
    /// </summary>
    public bool paused;

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        // Awake runs before Start. When no object named Master exists, scene 0 is requested,
        // because later code calls Master members directly.
        checkingMaster();
    }

    // Use this for initialization
    void Start()
    {
        // Leaving this false makes the first Update run the DataMaster check and start the main
        // music. Setting mainFlowNeedUpdate true makes that same first Update also run updateData.
        checkDataMasterPass = false;
        mainFlowNeedUpdate = true;
        // Runs before the component lookups, because it only needs the panel references assigned
        // in the Inspector.
        applyLang();

        // Each component is fetched once here so that the per-frame code and the confirm and alert
        // dispatch can call them without repeated lookups.
        ienum_action = this.gameObject.GetComponent<MainPageIEnumAction>();
        req_interface = this.gameObject.GetComponent<MainPageRequestInterface>();
        mpubds = this.gameObject.GetComponent<MainPageUseBaseDataShow>();
        mpuba = this.gameObject.GetComponent<MainPageUseButtonAction>();
        mpuos = this.gameObject.GetComponent<MainPageUseOtherShow>();
        mpurs = this.gameObject.GetComponent<MainPageUseRecordShow>();
        mpustocks = this.gameObject.GetComponent<MainPageUseStockShow>();
        mpusrs = this.gameObject.GetComponent<MainPageUseSellRecordShow>();
        mpuranks = this.gameObject.GetComponent<MainPageUseRankShow>();
        mpuds = this.gameObject.GetComponent<MainPageUseDrawShow>();
        mpuiss = this.gameObject.GetComponent<MainPageUseItemShopShow>();
        mpubcs = this.gameObject.GetComponent<MainPageUseBuyCoinShow>();
        mpugus = this.gameObject.GetComponent<MainPageUseGotDuckShow>();
        mpuincubates = this.gameObject.GetComponent<MainPageUseIncubateShow>();
        mpuas = this.gameObject.GetComponent<MainPageUseAtlasShow>();
        mpugdds = this.gameObject.GetComponent<MainPageUseGrowingDuckDetailShow>();
        mpucp = this.gameObject.GetComponent<MainPageUseCentralProcess>();
        mpafs = this.gameObject.GetComponent<MainPageUseAskFoodShow>();
        mpuauis = this.gameObject.GetComponent<MainPageUseAskUseItemShow>();
        mpusells = this.gameObject.GetComponent<MainPageUseSellShow>();
        mpuadds = this.gameObject.GetComponent<MainPageUseAtlasDuckDetailShow>();
        mpueggps = this.gameObject.GetComponent<MainPageUseEggPanelShow>();
        mpuisds = this.gameObject.GetComponent<MainPageUseIncubateSelectDuckShow>();
        mpuges = this.gameObject.GetComponent<MainPageUseGotEggShow>();
        mpuanims = this.gameObject.GetComponent<MainPageUseAnimShow>();
        mpunps = this.gameObject.GetComponent<MainPageUseNoticePanelShow>();
        mputts = this.gameObject.GetComponent<MainPageUseTutorialTextShow>();
        mpututs = this.gameObject.GetComponent<MainPageUseTutorialShow>();
        mpuisends = this.gameObject.GetComponent<MainPageUseIncubateSendShow>();
        mpuireceives = this.gameObject.GetComponent<MainPageUseIncubateReceiveShow>();
        qrgen = this.gameObject.GetComponent<QrCodeGen>();
        qrscan = this.gameObject.GetComponent<QrCodeScan>();

        // Every container starts empty on each load of this scene. splitLocalData below refills
        // only the shop and class_shit ones, so it must run after these lines.
        class_srl = new SellRecordList();
        class_rrs = new RankRecordSys();
        class_drl = new DrawRecordList();
        class_shoprl = new ShopRecordList();
        class_fdl = new FoodDataList();
        class_duck = new DuckDataList();
        class_egg = new EggRecordList();
        class_shit = new ShitRecord();

        curTexture = string.Empty;
        // Registers holdingFunction with phm as the alert waiting function. When phm invokes it,
        // the switch inside reads phm.whichAlertActionIsWaiting to pick what to resume.
        phm.setAlertWaitingFunction(holdingFunction);
        // txt/data supplies shops and ducks, tmp is the file SaveTmpData writes, and txt/info
        // supplies the info list. A missing or empty tmp or info text skips those parts.
        splitLocalData(SaveAndLoadUtility.LoadOtherTxt("txt/data"), SaveAndLoadUtility.LoadOtherTxt("tmp"), SaveAndLoadUtility.LoadOtherTxt("txt/info"));
        // Logs the device's offset from UTC; for a UTC+8 zone it prints 08:00:00.
        Debug.Log("TimeZone.CurrentTimeZone: " +System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now));
    }

    private void checkingMaster()
    {
        // The lookup is by name, so the persistent object must be named exactly Master.
        if (GameObject.Find("Master") == null)
        {
            SceneManager.LoadScene(0);
        }
    }

    /// <summary>
    /// Unity calls this with true when the app goes to the background and with false when it comes
    /// back. Scene 1 is loaded only on return, and only when phm.checkNoSituation reports true and
    /// the DataMaster check has already passed. A resume before the first successful check does
    /// nothing.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        paused = pauseStatus;
        Debug.Log("paused: " + paused);
        if (phm.checkNoSituation() && !paused && checkDataMasterPass)
        {
            SceneManager.LoadScene(1);
        }
    }

    /// <summary>
    /// Parses three tagged text blobs into shared records. SplitUtility extracts the content of a
    /// named tag, and entries inside a tag are separated by its default symbol. The info and tmp
    /// parts are skipped when their text is null or empty, while the shops and ducks parts read
    /// source unconditionally.
    /// </summary>
    private void splitLocalData(string source, string tmp, string info)
    {
        if (info != null && !info.Equals(string.Empty))
        {
            if (SplitUtility.isTagExist(info, "info"))
            {
                string[] DataArray = SplitUtility.SplitStringByDefaultSymbol(info);
                if (DataArray.Length > 0)
                {
                    // The list is cleared only when the info tag exists and splits into at least
                    // one element. Otherwise the existing info list is kept.
                    DataMaster.PlayerData.clearInfoList();
                    // The loop bound is Length - 1, so the last element of the split is never
                    // read. With three elements, indexes 0 and 1 are read and index 2 is not.
                    for (int i = 0; i < DataArray.Length - 1; i++)
                    {
                        string tmpString = SplitUtility.GetStringFrom(DataArray[i], "info");
                        // Entries that are empty or only whitespace after trimming are not added.
                        if (!tmpString.Trim().Equals(string.Empty))
                        {
                            DataMaster.PlayerData.addInfoList(tmpString);
                        }
                    }
                }
            }
        }

        /** shops init **/
        class_shoprl.clearRecordList();

        // Records are sorted into lists by their second field: "0" goes to the grass list, "1"
        // goes to the meat list, and any other value builds a ShopRecord that is then discarded.
        ShopCategoryList tmpShopCategoryList_grass = new ShopCategoryList();
        ShopCategoryList tmpShopCategoryList_meat = new ShopCategoryList();

        string shops = SplitUtility.GetStringFrom(source, "shops");
        string[] shopsDataArray = SplitUtility.SplitStringByDefaultSymbol(shops);
        for (int i = 0; i < shopsDataArray.Length; i++)
        {
            // Each r record needs at least five fields. With fewer, indexing in the ShopRecord
            // call throws IndexOutOfRangeException and Start stops here.
            string[] shopRecordData = SplitUtility.GetStringListFrom(shopsDataArray[i], "r");
            ShopRecord tmpShopRecord 
                = new ShopRecord(
                shopRecordData[0], 
                shopRecordData[1], 
                shopRecordData[2],
                shopRecordData[3],
                shopRecordData[4]);
            
            if (shopRecordData[1].Equals("0"))
            {
                tmpShopCategoryList_grass.addRecordList(tmpShopRecord);
            }
            else if (shopRecordData[1].Equals("1"))
            {
                tmpShopCategoryList_meat.addRecordList(tmpShopRecord);
            }
        }
        // Grass is appended before meat, so index 0 of class_shoprl is always the grass category
        // and index 1 the meat category, even when either list is empty.
        class_shoprl.addRecordList(tmpShopCategoryList_grass);
        class_shoprl.addRecordList(tmpShopCategoryList_meat);

        /** ducks init **/
        DataMaster.DuckBasicDetail.clearBasicDataList(); // 鴨鴨細節列表
        // The duck list is cleared first, so reading replaces it rather than merging into it.
        string ducks = SplitUtility.GetStringFrom(source, "ducks");

        string[] ducksDataArray = SplitUtility.SplitStringByDefaultSymbol(ducks);
        for (int i = 0; i < ducksDataArray.Length; i++)
        {
            // Each duck entry must hold twelve fields, indexes 0 to 11, or the constructor call
            // throws IndexOutOfRangeException.
            string[] ducksRecordData = SplitUtility.GetStringListFrom(ducksDataArray[i], "duck");

            DuckBasicData tmpDuckRecord
                = new DuckBasicData(
                    ducksRecordData[0],
                    ducksRecordData[1],
                    ducksRecordData[2],
                    ducksRecordData[3],
                    ducksRecordData[4],
                    ducksRecordData[5],
                    ducksRecordData[6],
                    ducksRecordData[7],
                    ducksRecordData[8],
                    ducksRecordData[9],
                    ducksRecordData[10],
                    ducksRecordData[11]);

            DataMaster.DuckBasicDetail.addBasicDataList(tmpDuckRecord);
        }

        // Without a saved tmp text, none of the temporary duck, player, class_shit or tutorial
        // state is touched, so DataMaster keeps whatever it already held.
        if (tmp != null && !tmp.Equals(string.Empty))
        {
            // Cleared even when the tds tag is missing, so a tmp text without tds leaves no
            // temporary duck entries.
            DataMaster.DuckTmpData.clearTmp();
            if (SplitUtility.isTagExist(tmp, "tds"))
            {
                string ducksTmp = SplitUtility.GetStringFrom(tmp, "tds");
                string[] ducksTmpArray = SplitUtility.SplitStringByDefaultSymbol(ducksTmp);
                for (int i = 0; i < ducksTmpArray.Length; i++)
                {
                    // Each tds entry is stored as its raw string, with no further splitting here.
                    DataMaster.DuckTmpData.addTmp(ducksTmpArray[i]);
                }
            }

            // A missing b tag falls back to a newly built player block stamped with
            // DataMaster.SYS_TIME and nine zero values in its i field.
            if (SplitUtility.isTagExist(tmp, "b"))
            {
                DataMaster.PlayerTmpData = SplitUtility.GetStringFrom(tmp, "b");
            }
            else
            {
                DataMaster.PlayerTmpData = "[b][t]" + DataMaster.SYS_TIME + "[/t][m]94156123[/m][i]0;0;0;0;0;0;0;0;0[/i][/b]";
            }

            if (SplitUtility.isTagExist(tmp, "sh"))
            {
                // class_shit is cleared only when the sh tag exists. Without it, the records keep
                // whatever they held, which after Start is an empty list.
                class_shit.clearRecordList();

                string shit = SplitUtility.GetStringFrom(tmp, "sh");

                if (SplitUtility.isTagExist(shit, "sht"))
                {
                    // The sht part is optional, and without it the last action time is not set.
                    class_shit.setLastShitActionTime(SplitUtility.GetStringFrom(shit, "sht"));
                }

                if(SplitUtility.isTagExist(shit, "shit"))
                {
                    string shitString = SplitUtility.GetStringFrom(shit, "shit");
                    // Records are split with SplitUtility's default symbol, then each record is
                    // split on "_" and parsed with int.Parse. A non-numeric part throws
                    // FormatException, and fewer than two parts throws IndexOutOfRangeException.
                    string[] shitRecords = SplitUtility.SplitString(shitString);

                    for (int i = 0; i < shitRecords.Length; i++)
                    {
                        string[] each = SplitUtility.SplitString(shitRecords[i], "_");

                        class_shit.addRecordList(new Shit(
                            int.Parse(each[0]), 
                            int.Parse(each[1]), 
                            int.Parse(each[1])));
                    }
                }
            }

            if (SplitUtility.isTagExist(tmp, "tut"))
            {
                // The tut tag must hold at least three integer fields. They are passed in order to
                // setLocalRecordTutorial, and a non-numeric field throws FormatException.
                string[] tutorial = SplitUtility.GetStringListFrom(tmp, "tut");
                DataMaster.PlayerData.setLocalRecordTutorial(int.Parse(tutorial[0]), int.Parse(tutorial[1]), int.Parse(tutorial[2]));
            }
        }
    } 

    /// <summary>
    /// Sets each named child label's text from a LanguageSetting key. Transform.Find returns null
    /// for a wrong path, and the GetComponent call on that null then throws, so renaming any of
    /// these children breaks Start at this call.
    /// </summary>
    private void applyLang()
    {
        AcceptPanel.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_accept_title");
        TransInfoPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_transinfo_page_title");
        TransInfoPanel.transform.Find("WarningLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_transinfo_page_warning_text");
        TransInfoPanel.transform.Find("IdBgSprite/HeaderLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_transinfo_page_id_text");
        TransInfoPanel.transform.Find("PwBgSprite/HeaderLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_transinfo_page_pw_text");
        RankPanel.transform.Find("FooterLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_rank_page_footer_text_top_100");
        SellRecordPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_sell_record_page_title");
        DrawPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_stock_page_btn_buy_duck");
        BuyItemPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_item_shop_page_title");
        PurchasePanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_purchase_page_title");
        PurchasePanel.transform.Find("CurPageLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_purchase_page_desc_text");
        IncubateSelectDuckPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_incubate_select_duck_panel_title_text");
        IncubateSelectDuckPanel.transform.Find("CurPageLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_incubate_select_duck_panel_desc_text");
        QrCodeScanPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_qr_code_scan_panel_title_text");
        QrCodeScanPanel.transform.Find("CurPageLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_qr_code_scan_panel_player_pos_text");
        QrCodeScanPanel.transform.Find("DescLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_qr_code_scan_panel_desc_text");
    }

    /// <summary>
    /// Either requests scene 0 or marks the check as passed. process keeps calling it every frame
    /// while the flag is still false.
    /// </summary>
    void checkingDataMaster()
    {
        if (GameObject.Find("DataMaster") == null)
        {
            SceneManager.LoadScene(0);
        }
        else
        {
            checkDataMasterPass = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Order matters here. process may refresh data and switch to the main page, waitResponse
        // then acts on confirm replies, and panelToggle last applies whatever page phm holds at
        // the end of the frame.
        process();
        waitResponse();
        panelToggle();
    }

    void process()
    {
        // setupBGM runs on every frame this flag is false, including the frame on which the check
        // first passes, and never after that.
        if (!checkDataMasterPass)
        {
            checkingDataMaster();
            SoundSetting.setupBGM("bgm_main", true, 0.8f);
        }

        if (mainFlowNeedUpdate)
        {
            // Cleared before updateData runs, so a request set during the refresh is not lost and
            // triggers one more pass on a later frame.
            mainFlowNeedUpdate = false;
            updateData();
        }
    }

    /// <summary>
    /// Uses the login data handed over from the login page when it is present, and nulls the field
    /// so that data is handled only once. Otherwise it starts WaitToGetLogin. updatePanel runs
    /// immediately in both cases, without waiting for the coroutine.
    /// </summary>
    public void updateData()
    {
        if (DataMaster.LoginServerDataFromLoginPage == null) {
            StartCoroutine(ienum_action.WaitToGetLogin());
        }
        else {
            req_interface.handle_component_login(DataMaster.LoginServerDataFromLoginPage);
            DataMaster.LoginServerDataFromLoginPage = null;
        }
        updatePanel();
    }

    /// <summary>
    /// Refreshes the base data display, forces the main page, and then picks a tutorial step. Step
    /// 0 runs when the tutorial is not passed. Step 1 runs when it is passed, class_shit has at
    /// least one record and getTutorialShit is below 3; with records present and a value of 3,
    /// neither step starts.
    /// </summary>
    public void updatePanel()
    {
        mpubds.updatePanel();
        phm.gotoPage((int)pageState.main, true);
        if (!DataMaster.PlayerData.getBoolPassedTutorial())
        {
            mpututs.init(0);
        }
        else if (class_shit.getRecordListLength() > 0 && DataMaster.PlayerData.getTutorialShit() < 3)
        {
            mpututs.init(1);
        }
        
        // Runs after the page and tutorial are set, so the fade covers the newly chosen layout,
        // with any awards text started after it.
        phm.launchFadeCoverPanel();
        showAwards();
    }

    public void showPopUpMessage()
    {

      
    }

    /// <summary>
    /// Joins award lines with newlines and no trailing newline, so {"A","B","C"} gives "A\nB\nC".
    /// The array is then replaced with an empty one rather than null, so the same awards are not
    /// shown twice and the Length check stays valid.
    /// </summary>
    public void showAwards()
    {
        if (DataMaster.AwardsData != null && DataMaster.AwardsData.Length > 0)
        {
            string strMessages = string.Empty;
            for (int i = 0; i < DataMaster.AwardsData.Length; i++)
            {
                strMessages += DataMaster.AwardsData[i];
                if (i < DataMaster.AwardsData.Length - 1)
                {
                    strMessages += "\n";
                }
            }
            mpubds.initTextAnimation(strMessages);
            DataMaster.AwardsData = new string[0];
        }
    }

    /// <summary>
    /// Asks Master.sfm for extra stage detail. A non-empty value starts requestPageFromOtherStage,
    /// and an empty value returns to the main page.
    /// </summary>
    public void updatePage()
    {
        string sfmRequireExtra = Master.sfm.getStageExtraDetail();
        if (!sfmRequireExtra.Equals(string.Empty))
        {
            Debug.Log("sfmRequireExtra: " + sfmRequireExtra);
            StartCoroutine(requestPageFromOtherStage(sfmRequireExtra));
        }
        else
        {
            phm.gotoPage((int)pageState.main, true);
        }
    }

    IEnumerator requestPageFromOtherStage(string sfmRequireExtra){
        yield return null;
    }

    /// <summary>
    /// Polls the confirm-dialog flags on phm each frame while a reply is awaited. A No reply clears
    /// all three flags and the waiting key, then hides the dialog. A Yes reply clears the flags,
    /// runs the action for the waiting key, then clears the key. A key not listed in the switch is
    /// cleared without any action.
    /// </summary>
    void waitResponse()
    {
        if (phm.startToWaitResponse)
        {
            // No is checked before Yes, so when both flags are set in the same frame the reply is
            // treated as No.
            if (phm.confirmNoClicked)
            {
                phm.confirmNoClicked = false;
                phm.confirmYesClicked = false;
                phm.startToWaitResponse = false;
                phm.setWhichConfirmActionIsWaiting(string.Empty);
                phm.showPanel(false, false, false, false, string.Empty);
            }
            else if (phm.confirmYesClicked)
            {
                phm.confirmNoClicked = false;
                phm.confirmYesClicked = false;
                phm.startToWaitResponse = false;
                // Only the quit and use-item branches hide the dialog here. The purchase and QR
                // branches leave the panel state to the methods they call.
                switch (phm.whichConfirmActionIsWaiting)
                {
                    case "quit_game":
                        // Application.Quit is ignored in the Unity editor, so the hide call after
                        // it still takes effect there.
                        Application.Quit();
                        phm.showPanel(false, false, false, false, string.Empty);
                        break;
                    case "purchase_item_asking_confirm":
                        mpuiss.processPurchase();
                        break;
                    case "use_item_asking_confirm":
                        mpueggps.EggUseItemProcessAfterAsking();
                        phm.showPanel(false, false, false, false, string.Empty);
                        break;
                    case "qrcode_gen_ask_confirm_to_back":
                        // Master.QrCodeUsed chooses who handles closing: the QR generator when it
                        // is true, and the incubate-send display otherwise.
                        if (Master.QrCodeUsed)
                        {
                            qrgen.ConfirmToClosePanel();
                        }
                        else
                        {
                            mpuisends.ConfirmToClosePanel();
                        }
                        break;
                }
                phm.setWhichConfirmActionIsWaiting(string.Empty);
            }
        }
    }

    /// <summary>
    /// Called by phm through the callback registered in Start. It resumes work keyed by
    /// phm.whichAlertActionIsWaiting, and any other key does nothing.
    /// </summary>
    public void holdingFunction()
    {
        switch (phm.whichAlertActionIsWaiting)
        {
            case "qr_scan_vaild_fail":
                qrscan.Resume();
                break;
            case "qr_scan_success_on_create_incubate":
                mpuges.init();
                break;
            case "sell_finish":
                mpuanims.EndUFOPlay();
                break;
        }
    }

    /// <summary>
    /// Shows or hides BlockPanel directly. Nothing else in this class changes it.
    /// </summary>
    public void setBlockPanel(bool open)
    {
        BlockPanel.SetActive(open);
    }

    /// <summary>
    /// Reapplies the layout for phm.pageState on every frame. AnimInit only touches active panels
    /// and panelEffect runs before panelOnOff, so a panel switched on this frame receives its InOut
    /// value on the next frame.
    /// </summary>
    void panelToggle()
    {
        switch (phm.pageState)
        {
            case (int) pageState.empty: // empty
                // Only the background stays on, using key bg1, which maps to TextureBg2.
                panelEffect("out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg1");
                break;
            case (int) pageState.other: // other
                // other, record, stock and qrrelate share this same layout, with OtherPanel shown
                // and animated in.
                panelEffect("in", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
				ChangeBackground("bg");
                break;
            case (int) pageState.accept: // accept
                panelEffect("in", "out", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int) pageState.transinfo: // transinfo
                panelEffect("in", "out", "out", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.record: // brecord
                panelEffect("in", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.atlas: // catlas
                panelEffect("in", "out", "out", "out", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.sellrecord: // sellrecord
                panelEffect("in", "out", "out", "out", "out", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.rankowner: // rankowner
                // The three rank pages share one layout; they differ only in what the rank display
                // fills into RankPanel.
                panelEffect("in", "out", "out", "out", "out", "out", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.rankseller: // rankseller
                panelEffect("in", "out", "out", "out", "out", "out", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.rankeachpet: // rankeachpet
                panelEffect("in", "out", "out", "out", "out", "out", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.stock: // stock
                panelEffect("in", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.draw: // draw
                panelEffect("in", "out", "out", "out", "out", "out", "out", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.itemshop: // itemshop
                panelEffect("in", "out", "out", "out", "out", "out", "out", "out", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.purchase: // purchase
                panelEffect("in", "out", "out", "out", "out", "out", "out", "out", "out", "in", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.qrrelate: // qrrelate
                panelEffect("in", "in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.qrcodegen: // QrCodeGen
                panelEffect("in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "in", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false);
                ChangeBackground("bg1");
                break;
            case (int)pageState.main: // main
                // MainPanel and DuckPanel have no entry in panelEffect, so on this page only
                // BaseTopPanel animates in.
                panelEffect("in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, false, false, false, false, false, true, true, false, false, false, false, false, false, false);
                ChangeBackground("bg1");
                break;
            case (int)pageState.egg: // egg
                panelEffect("in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "in", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, false, false, false, false, false, false, false, true, false, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.incubateselect: // incubate select
                panelEffect("in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "in", "out", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, false, false, false, false, false, false, false, false, true, false, false, false, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.qrcodescan: // QrCodeScan
                panelEffect("in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "in", "out", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true, false, false, false, false);
                ChangeBackground("bg1");
                break;
            case (int)pageState.ufoanimshow: // ufo anim play
                panelEffect("in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "in", "out", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true, false, false, false);
                ChangeBackground("bg2");
                break;
            case (int)pageState.notice: // notice panel show
                panelEffect("in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "in", "out", "out", "out");
                panelOnOff(true, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true, false, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.incubatesend:
                panelEffect("in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "in", "out");
                panelOnOff(true, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true, false);
                ChangeBackground("bg");
                break;
            case (int)pageState.incubatereceive:
                panelEffect("in", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "out", "in");
                panelOnOff(true, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true);
                ChangeBackground("bg");
                break;
        }
    }

    /// <summary>
    /// Arguments are positional, in exactly this parameter order starting with BgPanel. Every call
    /// in panelToggle passes all twenty-one values, so adding a panel means editing each call.
    /// </summary>
    void panelOnOff(bool setBgPanel = false, 
        bool setBaseTopPanel = false, 
        bool setOtherPanel = false, 
        bool setAcceptPanel = false, 
        bool setTransInfoPanel = false,
        bool setAtlasPanel = false, 
        bool setSellRecordPanel = false, 
        bool setRankPanel = false,
        bool setDrawPanel = false,
        bool setBuyItemPanel = false,
        bool setPurchasePanel = false,
        bool setQrCodeGenPanel = false,
        bool setMainPanel = false,
        bool setDuckPanel = false,
        bool setEggPanel = false,
        bool setIncubateSelectDuckPanel = false,
        bool setQrCodeScanPanel = false,
        bool setSellAnimPanel = false,
        bool setNoticePanel = false,
        bool setIncubateSendPanel = false,
        bool setIncubateReceivePanel = false)
    {
        phm.checkPanelOnOff(BgPanel, setBgPanel);
        phm.checkPanelOnOff(BaseTopPanel, setBaseTopPanel);
        phm.checkPanelOnOff(OtherPanel, setOtherPanel);
        phm.checkPanelOnOff(AcceptPanel, setAcceptPanel);
        phm.checkPanelOnOff(TransInfoPanel, setTransInfoPanel);
        phm.checkPanelOnOff(AtlasPanel, setAtlasPanel);
        phm.checkPanelOnOff(SellRecordPanel, setSellRecordPanel);
        phm.checkPanelOnOff(RankPanel, setRankPanel);
        phm.checkPanelOnOff(DrawPanel, setDrawPanel);
        phm.checkPanelOnOff(BuyItemPanel, setBuyItemPanel);
        phm.checkPanelOnOff(PurchasePanel, setPurchasePanel);
        phm.checkPanelOnOff(QrCodeGenPanel, setQrCodeGenPanel);
        phm.checkPanelOnOff(MainPanel, setMainPanel);
        phm.checkPanelOnOff(DuckPanel, setDuckPanel);
        // These two panels also hand their delRecord method to checkPanelOnOff along with the on
        // or off flag.
        phm.checkPanelOnOff(EggPanel, setEggPanel, mpueggps.delRecord);
        phm.checkPanelOnOff(IncubateSelectDuckPanel, setIncubateSelectDuckPanel, mpuisds.delRecord);
        phm.checkPanelOnOff(QrCodeScanPanel, setQrCodeScanPanel);
        phm.checkPanelOnOff(SellAnimPanel, setSellAnimPanel);
        phm.checkPanelOnOff(NoticePanel, setNoticePanel);
        phm.checkPanelOnOff(IncubateSendPanel, setIncubateSendPanel);
        phm.checkPanelOnOff(IncubateReceivePanel, setIncubateReceivePanel);
    }

    /// <summary>
    /// Sets the Animator bool InOut to false for "in" and to true for any other string, so a
    /// misspelt direction counts as out. Inactive objects are skipped, and an active object without
    /// an Animator makes SetBool throw.
    /// </summary>
    void AnimInit(GameObject obj, string dir)
    {
        if (obj.activeSelf)
        {
            obj.GetComponent<Animator>().SetBool("InOut", dir.Equals("in") ? false : true);
        }
    }

    /// <summary>
    /// Takes eighteen direction strings, and its order differs from panelOnOff: it starts at
    /// BaseTopPanel and ends with EggPanel, IncubateSendPanel and IncubateReceivePanel. For
    /// example, the egg page passes "in" as the sixteenth string, which reaches EggPanel.
    /// </summary>
    void panelEffect(string eBaseTopPanel = "out", 
        string eOtherPanel = "out",
        string eAcceptPanel = "out",
        string eTransInfoPanel = "out",
        string eAtlasPanel = "out", 
        string eSellRecordPanel = "out", 
        string eRankPanel = "out",
        string eDrawPanel = "out",
        string eBuyItemPanel = "out",
        string ePurchasePanel = "out",
        string eQrCodeGenPanel = "out",
        string eIncubateSelectDuckPanel = "out",
        string eQrCodeScanPanel = "out",
        string eSellAnimPanel = "out",
        string eNoticePanel = "out",
        string eEggPanel = "out",
        string eIncubateSendPanel = "out",
        string eIncubateReceivePanel = "out")
    {
        AnimInit(BaseTopPanel, eBaseTopPanel);
        AnimInit(OtherPanel, eOtherPanel);
        AnimInit(AcceptPanel, eAcceptPanel);
        AnimInit(TransInfoPanel, eTransInfoPanel);
        AnimInit(AtlasPanel, eAtlasPanel);
        AnimInit(SellRecordPanel, eSellRecordPanel);
        AnimInit(RankPanel, eRankPanel);
        AnimInit(DrawPanel, eDrawPanel);
        AnimInit(BuyItemPanel, eBuyItemPanel);
        AnimInit(PurchasePanel, ePurchasePanel);
        AnimInit(QrCodeGenPanel, eQrCodeGenPanel);
        AnimInit(IncubateSelectDuckPanel, eIncubateSelectDuckPanel);
        AnimInit(QrCodeScanPanel, eQrCodeScanPanel);
        AnimInit(SellAnimPanel, eSellAnimPanel);
        AnimInit(NoticePanel, eNoticePanel);
        AnimInit(EggPanel, eEggPanel);
        AnimInit(IncubateSendPanel, eIncubateSendPanel);
        AnimInit(IncubateReceivePanel, eIncubateReceivePanel);
    }

    /// <summary>
    /// Skips all work when the key equals curTexture. An unrecognised key leaves the texture
    /// unchanged but is still stored in curTexture, so a later call with that same key also does
    /// nothing.
    /// </summary>
    public void ChangeBackground(string str)
    {
        if (!curTexture.Equals(str))
        {
            if (str.Equals("bg"))
            {
                BgPanel.transform.Find("Background").GetComponent<UITexture>().mainTexture = TextureBg1;
            }
            else if (str.Equals("bg1"))
            {
                BgPanel.transform.Find("Background").GetComponent<UITexture>().mainTexture = TextureBg2;
            }
            else if (str.Equals("bg2"))
            {
                BgPanel.transform.Find("Background").GetComponent<UITexture>().mainTexture = TextureBg3;
            }
            curTexture = str;
        }
    }

    /// <summary>
    /// Enables or disables four top-bar buttons together. A renamed button path makes Find return
    /// null and this method throw.
    /// </summary>
    public void BaseButtonToggle(bool on)
    {
        BasePanel.transform.Find("TopPanel/MainFarmButton").GetComponent<UIButton>().isEnabled = on;
        BasePanel.transform.Find("TopPanel/InletButton").GetComponent<UIButton>().isEnabled = on;
        BasePanel.transform.Find("TopPanel/RecordButton").GetComponent<UIButton>().isEnabled = on;
        BasePanel.transform.Find("TopPanel/OtherButton").GetComponent<UIButton>().isEnabled = on;
    }

    /// <summary>
    /// Writes player data, then class_shit, then class_duck feed data, then class_egg, concatenated
    /// into the tmp file. Start reads that same file back through splitLocalData.
    /// </summary>
    public void SaveTmpData()
    {
        SaveAndLoadUtility.Save(DataMaster.PlayerData.printData() + class_shit.printAllShitRecord() + class_duck.printAllFeedData() + class_egg.printAllEggData(), "tmp");
    }
}
