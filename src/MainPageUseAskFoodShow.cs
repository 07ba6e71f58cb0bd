/*
 * Shows the ask-food confirmation panel for one food record and, on confirm, feeds the chosen
 * duck. init stores the food index and duck object, restarts the panel tweens, fades the middle
 * panel in, blocks other input and fills the panel from the food list. Clicks are ignored until
 * unlock_click sets canControl, and both finish and ProcessFeed close through closePanel, which
 * undoes the fade and block and frees the loaded icon. ProcessFeed checks hunger, then money, then
 * the duck's food habits before ProcessEat records the food, the feed date and the counters.
 */
using UnityEngine;
using System;

public class MainPageUseAskFoodShow : MonoBehaviour {

    MainPageUseMainFlow gfc;
    public GameObject targetPanel;
    /// <summary>
    /// Gates finish and ProcessFeed: init clears it and only unlock_click sets it, so a click
    /// during the opening tween does nothing.
    /// </summary>
    bool canControl = false;
    /// <summary>
    /// Index of the food record, not of the duck; -1 until init runs.
    /// </summary>
    int RequestingIndex = -1;
    GameObject tmpDuckGameObject;

    // Use this for initialization
    void Start () {
        gfc = this.GetComponent<MainPageUseMainFlow>();
        targetPanel = gfc.AskFoodPanel;
        targetPanel.transform.Find("FadeUsePanel/TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_ask_food_panel_title_text");
        targetPanel.transform.Find("FadeUsePanel/TipsLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_ask_food_panel_tips_text");
        targetPanel.transform.Find("FadeUsePanel/ConfirmButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_ask_food_panel_ask_confirm_text");
        targetPanel.transform.Find("FadeUsePanel/BackButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_ask_food_panel_ask_deny_text");
        targetPanel.transform.Find("FadeUsePanel/NameLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_ask_food_panel_desc_text");
    }
	
    public void init(int index,GameObject _tmpDuckGameObject)
    {
        RequestingIndex = index;
        tmpDuckGameObject = _tmpDuckGameObject;
        canControl = false;
        resetAnim();
        targetPanel.SetActive(true);
        gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel,"in");
        gfc.setBlockPanel(true);
        custom(RequestingIndex);
    }

    private void custom(int index)
    {
        // One label holds the food name, the cost with the currency unit passed through
        // addCommaToString, and the description, each separated by a blank line.
        targetPanel.transform.Find("FadeUsePanel/ResLabel").GetComponent<UILabel>().text =
    gfc.class_fdl.getRecordList(index).getFoodName() + "\n\n" +
    LanguageSetting.getString("DUCK_MONEY_UNIT") + StringUtility.addCommaToString(gfc.class_fdl.getRecordList(index).getFoodCost())
    + "\n\n" +
    gfc.class_fdl.getRecordList(index).getFoodDesc();
        StartCoroutine(LoadWWWUtility.loadImg("icon_food/" + gfc.class_fdl.getRecordList(index).getFoodPic(), targetPanel.transform.Find("FadeUsePanel/Texture").GetComponent<UITexture>()));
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
            closePanel();
        }
    }

    public void ProcessFeed()
    {
        if (canControl && gfc.phm.checkNoSituation())
        {
            // The duck index is the second "_"-separated part of the duck object's name; for a
            // name like "Duck_2" it is 2.
            int index = int.Parse(SplitUtility.SplitString(tmpDuckGameObject.name, "_")[1]);
            // The duck is hungry only when its next feed date minus the offset clock (now plus
            // SYS_TIME_DIFF) leaves zero or fewer seconds; any time still remaining takes the
            // not-hungry branch.
            if(gfc.mpucp.getNextFeedDate(index).Subtract(DateTime.Now.Add(DataMaster.SYS_TIME_DIFF)).TotalSeconds <= 0)
            {
                // Cost equal to the player's money is enough; the check runs before any money is
                // taken.
                if ((int.Parse(gfc.class_fdl.getRecordList(RequestingIndex).getFoodCost()) <= DataMaster.PlayerData.getMoney()))
                {
                    // Money is taken before the habit check, so a duck that refuses this food
                    // still costs the player its price.
                    DataMaster.PlayerData.changeMoney(-int.Parse(gfc.class_fdl.getRecordList(RequestingIndex).getFoodCost()));
                    bool isDisable = false;
                    // Only a duck with habit A or B active is picky; it eats only when this food's
                    // picture id matches either of its habit foods.
                    if (gfc.class_duck.getDuckList(index).getBoolHabitA() || gfc.class_duck.getDuckList(index).getBoolHabitB())
                    {
                        if (gfc.class_duck.getDuckList(index).getBasic().getDuckHabitFoodA().Equals(gfc.class_fdl.getRecordList(RequestingIndex).getFoodPic())
                            ||
                            gfc.class_duck.getDuckList(index).getBasic().getDuckHabitFoodB().Equals(gfc.class_fdl.getRecordList(RequestingIndex).getFoodPic()))
                        {
                            ProcessEat(index);
                            tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().renewdialog();
                            gfc.SaveTmpData();
                        }
                        else
                        {
                            isDisable = true;
                            // Range(0, 2) yields 0 or 1, choosing between two refusal lines.
                            int Rnd = UnityEngine.Random.Range(0, 2);
                            string whatdoestheduckdonteat = "What_does_the_duck_dont_eat_" 
                                + Rnd;
                            tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay(whatdoestheduckdonteat);
                            tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString(whatdoestheduckdonteat));
                            // The refusal path still refreshes and saves because the money has
                            // already been deducted.
                            gfc.mpubds.updateAfterFeed();
                            gfc.SaveTmpData();
                        }
                    }
                    else
                    {
                        ProcessEat(index);
                        tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().renewdialog();
                        gfc.SaveTmpData();
                    }
                }
                else
                {
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("main_page_ask_food_panel_not_enough_money_text"));
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("main_page_ask_food_panel_not_enough_money_text");
                }
            }
            else
            {
                tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("main_page_ask_food_panel_not_hungry_text"));
                tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("main_page_ask_food_panel_not_hungry_text");
            }
            // Reached after every outcome, so the panel closes whether the duck ate, refused, was
            // not hungry or the player was short of money.
            closePanel();
        }
    }

    private void closePanel()
    {
        canControl = false;
        gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel,"out");
        targetPanel.SetActive(false);
        // Frees the icon texture that custom loaded for this panel.
        Destroy(targetPanel.transform.Find("FadeUsePanel/Texture").GetComponent<UITexture>().mainTexture);
        targetPanel.transform.Find("FadeUsePanel/Texture").GetComponent<UITexture>().mainTexture = null;
        gfc.setBlockPanel(false);
    }

    private void ProcessEat(int RequestingDuckIndex)
    {
        if (gfc.class_duck.getDuckList(RequestingDuckIndex).getBoolUsedItemAddWeightPill())
        {
            // While the weight pill is active the food is recorded under a shifted index; if
            // FOOD_TOTAL_TYPE_COUNT were 10, food 3 would be stored as 13.
            gfc.class_duck.getDuckList(RequestingDuckIndex).addDuckFood(RequestingIndex + DataMaster.FOOD_TOTAL_TYPE_COUNT, 1);
        }
        else
        {
            gfc.class_duck.getDuckList(RequestingDuckIndex).addDuckFood(RequestingIndex, 1);
        }
        int Rnd = UnityEngine.Random.Range(0, 2);
        // The key joins the food index and a random 0 or 1; food 2 with Rnd 1 gives
        // "What_does_the_duck_say_Food2_1".
        string whatdoestheduckeat = "What_does_the_duck_say_Food" + RequestingIndex + "_" + Rnd;
        tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay(whatdoestheduckeat);
        tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString(whatdoestheduckeat));
        // Stored with the same SYS_TIME_DIFF offset that the hunger check in ProcessFeed uses, so
        // both compare on one clock.
        gfc.class_duck.getDuckList(RequestingDuckIndex).setLastFeedDate(ConverterUtility.getDateTimeInString(DateTime.Now.Add(DataMaster.SYS_TIME_DIFF), "yyyy-MM-dd HH:mm:ss"));
        gfc.mpucp.UpdateFeedCounter(RequestingDuckIndex,false);
        gfc.mpubds.updateAfterFeed();
    }   
}
