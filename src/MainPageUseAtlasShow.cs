/*
 * Fills the paged atlas grid with every duck type and shows how many types have been sold at least
 * once. updatePanel sets the page and rebuilds it: a loading panel is shown, delRecord clears the
 * old slots, and PageUtility.RecordGeneratorInStaticGrid calls applyDataToRecord for each slot and
 * refreshPageNum with a page number. Types sold before get their picture and a click that opens
 * the detail popup through gfc.mpuadds, while unsold types get the placeholder texture at half
 * opacity and no click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPageUseAtlasShow : MonoBehaviour {

    public MainPageUseMainFlow gfc;
    public GameObject targetPanel;
    public Texture2D basicTexture;
    public int page;
    /// <summary>
    /// Slots per page handed to the grid generator.
    /// </summary>
    public int AvailableRecordQuan = 6;

    // Use this for initialization
    void Start () {
        gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
        targetPanel = gfc.AtlasPanel;
        page = 1;
    }

    /// <summary>
    /// Both page turns pass page minus or plus one unchecked; the generator writes a page number
    /// back through refreshPageNum.
    /// </summary>
    public void updateToPrev()
    {
        updatePanel(page - 1);
    }

    public void updateToNext()
    {
        updatePanel(page + 1);
    }    

    public void updatePanel(int _page = 1)
    {
        page = _page;
        updatePanelProcess();
    }

    private void updatePanelProcess()
    {
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        // StartCoroutine runs delRecord's loop at once up to its yield, so the old slots are
        // cleared before the generator starts filling them.
        StartCoroutine(delRecord());
        StartCoroutine(PageUtility.RecordGeneratorInStaticGrid(targetPanel, applyDataToRecord, refreshPageNum, DataMaster.DuckBasicDetail.getBasicDataListLength(), AvailableRecordQuan, page));
        targetPanel.transform.Find("QuanLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_atlas_panel_collecting_process_text") + CalculateTotalAtlasCollected() + "/" + DataMaster.DuckBasicDetail.getBasicDataListLength();
        targetPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_atlas_panel_title_text");
        gfc.phm.showPanel(false, false, false, false, string.Empty);
        // A page turn keeps the page the atlas was opened from, where its back button leads.
        gfc.phm.gotoPage(PageState.PAGE_ATLAS, !gfc.phm.checkIsTargetPage(PageState.PAGE_ATLAS));
    }

    private void applyDataToRecord(int CurrPageRecordStartWith,int i)
    {
        // Record index is the page's first record plus the slot; a page starting at 6 with slot 2
        // shows record 8.
        DuckBasicData basicData = DataMaster.DuckBasicDetail.getBasicDataList(CurrPageRecordStartWith + i);
        Transform targetBgSprite = targetPanel.transform.Find("BgSprite/Button_" + i);
        if (basicData.getDuckAtlas().getDuckSoldBefore())
        {
            StartCoroutine(LoadWWWUtility.loadImg("duck/" + basicData.getDuckId(), targetBgSprite.Find("Background").GetComponent<UITexture>()));
            targetBgSprite.GetComponent<UIButton>().defaultColor = Color.white;
            // The chained assignment gives the picture a width and height of 257 each.
            targetBgSprite.Find("Background").GetComponent<UITexture>().width =
            targetBgSprite.Find("Background").GetComponent<UITexture>().height = 257;
            EventDelegate ed = new EventDelegate(this, "AtlasClickShowDetail");
            targetBgSprite.GetComponent<UIButton>().onClick.Add(ed);
            // Binds the click's parameter to this record index so AtlasClickShowDetail receives
            // the right type.
            ed.parameters[0].value = (CurrPageRecordStartWith + i);
        }
        else
        {
            targetBgSprite.Find("Background").GetComponent<UITexture>().mainTexture = basicTexture;
            targetBgSprite.GetComponent<UIButton>().defaultColor = new Color(1.0f, 1.0f, 1.0f, 0.50f);
            targetBgSprite.Find("Background").GetComponent<UITexture>().width = 
                targetBgSprite.Find("Background").GetComponent<UITexture>().height = 180;
        }
        targetBgSprite.Find("Background").gameObject.SetActive(true);
        targetBgSprite.Find("Label").GetComponent<UILabel>().text = basicData.getDuckName();
        targetBgSprite.Find("Star").gameObject.SetActive(true);
        loopStar(targetBgSprite, basicData.getDuckRare());
    }

    private void refreshPageNum(int _page)
    {
        page = _page;
    }

    public IEnumerator delRecord()
    {
        Transform target = targetPanel.transform.Find("BgSprite");
        for (int loop = 0; loop < target.childCount; loop++)
        {
            Texture tmpTexture =
            target.GetChild(loop).gameObject.transform.Find("Background").GetComponent<UITexture>().mainTexture;
            target.GetChild(loop).gameObject.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
            target.GetChild(loop).gameObject.transform.Find("Star").gameObject.SetActive(false);
            target.GetChild(loop).gameObject.transform.Find("Background").gameObject.SetActive(false);
            // Old click handlers are cleared so refilling a slot does not stack several handlers
            // on one button.
            target.GetChild(loop).gameObject.GetComponent<UIButton>().onClick.Clear();
            // The placeholder is shared by every unsold slot, so it is recognised by name and left
            // alone; only loaded duck pictures are destroyed.
            if(tmpTexture != null && !basicTexture.name.Equals(tmpTexture.name))
            {
                Destroy(target.GetChild(loop).gameObject.transform.Find("Background").GetComponent<UITexture>().mainTexture);
                target.GetChild(loop).gameObject.transform.Find("Background").GetComponent<UITexture>().mainTexture = null;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Same star rule as the detail popup: star positions below the rarity are on.
    /// </summary>
    private void loopStar(Transform grid,string starQuan)
    {
        for (int loop = 0; loop < 5; loop++)
        {
            if (int.Parse(starQuan) <= loop)
            {
                grid.transform.Find("Star/StarSprite_" + loop).GetComponent<UISprite>().spriteName = "star_off";
            }
            else
            {
                grid.transform.Find("Star/StarSprite_" + loop).GetComponent<UISprite>().spriteName = "star_on";
            }
        }
    }

    public void AtlasClickShowDetail(int CurrRecordIndex)
    {
        gfc.mpuadds.init(CurrRecordIndex);
    }

    /// <summary>
    /// Counts the types sold before across the whole list, not just the current page, for the
    /// collected progress label.
    /// </summary>
    private int CalculateTotalAtlasCollected()
    {
        int collected = 0;
        for(int CalcuTotalLoop = 0; CalcuTotalLoop < DataMaster.DuckBasicDetail.getBasicDataListLength(); CalcuTotalLoop++)
        {
            if(DataMaster.DuckBasicDetail.getBasicDataList(CalcuTotalLoop).getDuckAtlas().getDuckSoldBefore())
            {
                collected++;
            }
        }
        return collected;
    }
}
