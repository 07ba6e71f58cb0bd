/*
 * Shows the detail popup for one duck type, opened from the atlas grid with that type's record
 * index. init follows the same order as the other popups: it restarts the tweens, shows the panel,
 * fades the middle panel in, blocks input and then fills stars, name, description, statistics and
 * picture from the basic duck data. finish acts only after unlock_click, and undoes the fade and
 * block and frees the loaded picture.
 */
using UnityEngine;

public class MainPageUseAtlasDuckDetailShow : MonoBehaviour {

    MainPageUseMainFlow gfc;
    public GameObject targetPanel;
    bool canControl = false;
    int RandomSentence = 0;

    // Use this for initialization
    void Start () {
        gfc = this.GetComponent<MainPageUseMainFlow>();
        targetPanel = gfc.DuckDetailPanel;
    }

    /// <summary>
    /// Index defaults to 0, the first duck type, when called without an argument.
    /// </summary>
    public void init(int index = 0)
    {
        canControl = false;
        resetAnim();
        targetPanel.SetActive(true);
        gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "in");
        gfc.setBlockPanel(true);
        custom(index);
    }

    private void custom(int index)
    {
        loopStar(targetPanel.transform.Find("FadeUsePanel"), DataMaster.DuckBasicDetail.getBasicDataList(index).getDuckRare());
        targetPanel.transform.Find("FadeUsePanel/TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_atlas_duck_detail_panel_title_desc_text");
        targetPanel.transform.Find("FadeUsePanel/NameLabel").GetComponent<UILabel>().text = 
            DataMaster.DuckBasicDetail.getBasicDataList(index).getDuckName();
        targetPanel.transform.Find("FadeUsePanel/DescLabel").GetComponent<UILabel>().text = DataMaster.DuckBasicDetail.getBasicDataList(index).getDuckDesc();
        // Four lines: expected grow time rounded to whole hours (5.6 hours shows 6), times sold,
        // highest sale money, and highest weight followed by the weight unit.
        targetPanel.transform.Find("FadeUsePanel/ResLabel").GetComponent<UILabel>().text =
            (int)Mathf.Round((float)DataMaster.DuckBasicDetail.getBasicDataList(index).getDuckExpectGrowTimeInTimeSpan().TotalHours) + LanguageSetting.getString("DATE_HOUR") + "\n" +
            DataMaster.DuckBasicDetail.getBasicDataList(index).getDuckAtlas().getDuckSoldQuan() + "\n" +
            DataMaster.DuckBasicDetail.getBasicDataList(index).getDuckAtlas().getDuckSoldMaxMoney() + "\n" +
            DataMaster.DuckBasicDetail.getBasicDataList(index).getDuckAtlas().getDuckSoldMaxWeight() +
            LanguageSetting.getString("DUCK_WEIGHT_UNIT");
        StartCoroutine(LoadWWWUtility.loadImg("duck/" + DataMaster.DuckBasicDetail.getBasicDataList(index).getDuckId(), targetPanel.transform.Find("FadeUsePanel/Texture").GetComponent<UITexture>()));
    }

    private void resetAnim()
    {
        targetPanel.GetComponent<TweenScale>().ResetToBeginning();
        targetPanel.GetComponent<TweenScale>().PlayForward();
        targetPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        targetPanel.GetComponent<TweenAlpha>().PlayForward();
        //another 
        targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().ResetToBeginning();
        targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().PlayForward();
    }

    public void unlock_click()
    {
        canControl = true;
    }

    public void finish()
    {
        if (canControl && gfc.phm.checkNoSituation())
        {
            canControl = false;
            gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "out");
            targetPanel.SetActive(false);
            gfc.setBlockPanel(false);
            // Releases the picture loaded by custom so that reopening the popup loads a new one.
            Destroy(targetPanel.transform.Find("FadeUsePanel/Texture").GetComponent<UITexture>().mainTexture);
            targetPanel.transform.Find("FadeUsePanel/Texture").GetComponent<UITexture>().mainTexture = null;
        }
    }

    /// <summary>
    /// Lights the stars whose position is below the rarity; "3" turns stars 0 to 2 on and 3 and 4
    /// off, and a non-numeric value makes int.Parse throw.
    /// </summary>
    private void loopStar(Transform grid, string starQuan)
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
}
