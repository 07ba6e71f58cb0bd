/*
 * Uses one of four items, numbered 1 to 4, on the duck named by a game object, without any panel.
 * init reads the duck index from the object's name, then checks for a repeated or conflicting use
 * and for stock; only when both pass does ProcessUseItem flag the item on the duck, spend one from
 * the player's slot and refresh the item panel, after which init saves. Items 3 and 4 also rewrite
 * the duck's expected grow time in the schedule arrays held by gfc.mpucp.
 */
using UnityEngine;
using System;

public class MainPageUseAskUseItemShow : MonoBehaviour {

    MainPageUseMainFlow gfc;
    int RequestingIndex;
    /// <summary>
    /// Duck index taken from the duck object's name in init; -1 until init runs.
    /// </summary>
    int RequestingDuckIndex = -1;
    GameObject tmpDuckGameObject;

	// Use this for initialization
	void Start () {
        gfc = this.GetComponent<MainPageUseMainFlow>();
    }

	
    public void init(int index, GameObject _tmpDuckGameObject)
    {
        RequestingIndex = index;
        tmpDuckGameObject = _tmpDuckGameObject;
        // Second "_"-separated part of the object's name, the same rule the feeding panel uses.
        RequestingDuckIndex = int.Parse(SplitUtility.SplitString(tmpDuckGameObject.name, "_")[1]);

        // The && short-circuits: checkDuplicateUsed runs first and speaks its own reason, and
        // checkQuan runs only when there is no conflict.
        if (!checkDuplicateUsed() && !checkQuan())
        {
            ProcessUseItem();
            gfc.SaveTmpData();
        }
    }

    /// <summary>
    /// Returns true to block. Items 3 and 4 exclude each other: each is blocked if already used or
    /// if the other one was; an index outside 1 to 4 never blocks here.
    /// </summary>
    private bool checkDuplicateUsed()
    {
        bool isBlocked = false;
        switch (RequestingIndex)
        {
            //Vaccine
            case 1:
                if (gfc.class_duck.getDuckList(RequestingDuckIndex).getBoolUsedItemVaccine())
                {
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("main_page_ask_use_item_panel_check_duplicate_true_vaccine");
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("main_page_ask_use_item_panel_check_duplicate_true_vaccine"));
                    isBlocked = true;
                }
                break;
            //AddWeightPill
            case 2:
                if (gfc.class_duck.getDuckList(RequestingDuckIndex).getBoolUsedItemAddWeightPill())
                {
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("main_page_ask_use_item_panel_check_duplicate_true_add_weight_phill");
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("main_page_ask_use_item_panel_check_duplicate_true_add_weight_phill"));
                    isBlocked = true;
                }
                break;
            //AntiGrown
            case 3:
                if (gfc.class_duck.getDuckList(RequestingDuckIndex).getBoolUsedItemAntiGrown())
                {
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("main_page_ask_use_item_panel_check_duplicate_true_anti_grown");
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("main_page_ask_use_item_panel_check_duplicate_true_anti_grown"));
                    isBlocked = true;
                }
                // When both flags are already set, both lines are sent one after the other and the
                // item stays blocked.
                if (gfc.class_duck.getDuckList(RequestingDuckIndex).getBoolUsedItemHormone())
                {
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("main_page_ask_use_item_panel_check_duplicate_true_Hormone_NoAntigrown");
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("main_page_ask_use_item_panel_check_duplicate_true_Hormone_NoAntigrown"));
                    isBlocked = true;
                }
                break;
            //Hormone
            case 4:
                if (gfc.class_duck.getDuckList(RequestingDuckIndex).getBoolUsedItemHormone())
                {
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("main_page_ask_use_item_panel_check_duplicate_true_hormone");
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("main_page_ask_use_item_panel_check_duplicate_true_hormone"));
                    isBlocked = true;
                }
                if (gfc.class_duck.getDuckList(RequestingDuckIndex).getBoolUsedItemAntiGrown())
                {
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("main_page_ask_use_item_panel_check_duplicate_true_Antigrown_NoHormone");
                    tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("main_page_ask_use_item_panel_check_duplicate_true_Antigrown_NoHormone"));
                    isBlocked = true;
                }
                break;
        }
        return isBlocked;
    }

    private bool checkQuan()
    {
        bool isBlocked = false;
        // A stock of zero or less blocks the use with no message to the player.
        if (DataMaster.PlayerData.getItemSlot(RequestingIndex) <= 0)
        {
            isBlocked = true;
        }
        return isBlocked;
    }

    private void ProcessUseItem()
    {
        // An index outside 1 to 4 matches no case yet still reaches the slot decrement below.
        switch (RequestingIndex)
        {
            case(1):
                tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("What_does_the_duck_say_item1_0");
                tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("What_does_the_duck_say_item1_0"));
                gfc.class_duck.getDuckList(RequestingDuckIndex).setUsedItemVaccine();
                break;
            case (2):
                tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("What_does_the_duck_say_item2_0");
                tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("What_does_the_duck_say_item2_0"));
                gfc.class_duck.getDuckList(RequestingDuckIndex).setUsedItemAddWeightPill();
                break;
            case (3):
                tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("What_does_the_duck_say_item3_0");
                tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("What_does_the_duck_say_item3_0"));
                gfc.class_duck.getDuckList(RequestingDuckIndex).setUsedItemAntiGrown();
                AntiGrownOn();
                break;
            case (4):
                tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().PlayDuckSay("What_does_the_duck_say_item4_0");
                tmpDuckGameObject.GetComponent<MainPageUseDuckAI>().Talk(LanguageSetting.getString("What_does_the_duck_say_item4_0"));
                gfc.class_duck.getDuckList(RequestingDuckIndex).setUsedItemHormone();
                HormoneOn();
                break;
        }
        // One unit is spent per use, after the duck's flag has been set.
        DataMaster.PlayerData.changeItemSlot(RequestingIndex, -1);
        gfc.mpubds.ItemPanel();
    }

    /// <summary>
    /// Doubles the expected grow time counted from the create date, then sets old time to that grow
    /// time plus twice DUCK_OLD_TIME; with creation at 10:00, a 6-hour grow time and a 4-hour old
    /// time, grow becomes 22:00 and old 06:00 the next day.
    /// </summary>
    private void AntiGrownOn()
    {
        DateTime createDate = ConverterUtility.getDateTime(gfc.class_duck.getDuckList(RequestingDuckIndex).getCreateDate(), "yyyy-MM-dd HH:mm:ss");
        // The span is converted to seconds as a double, scaled, and turned back into a TimeSpan.
        gfc.mpucp.suppose_grow_time[RequestingDuckIndex] = createDate.Add(System.TimeSpan.FromSeconds(ConverterUtility.getTimeSpan(gfc.class_duck.getDuckList(RequestingDuckIndex).getBasic().getDuckExpectGrowTime()).TotalSeconds * 2));
        Debug.Log("suppose_grow_time " + gfc.mpucp.suppose_grow_time[RequestingDuckIndex]);
        gfc.mpucp.suppose_old_time[RequestingDuckIndex] = gfc.mpucp.suppose_grow_time[RequestingDuckIndex].Add(System.TimeSpan.FromSeconds(ConverterUtility.getTimeSpan(DataMaster.DUCK_OLD_TIME).TotalSeconds * 2));
    }

    /// <summary>
    /// Halves the expected grow time from the create date, so creation at 10:00 with a 6-hour grow
    /// time gives 13:00; the old time is left as it was.
    /// </summary>
    private void HormoneOn()
    {
        DateTime createDate = ConverterUtility.getDateTime(gfc.class_duck.getDuckList(RequestingDuckIndex).getCreateDate(), "yyyy-MM-dd HH:mm:ss");
        gfc.mpucp.suppose_grow_time[RequestingDuckIndex] = createDate.Add(System.TimeSpan.FromSeconds(ConverterUtility.getTimeSpan(gfc.class_duck.getDuckList(RequestingDuckIndex).getBasic().getDuckExpectGrowTime()).TotalSeconds / 2));
        Debug.Log("suppose_grow_time " + gfc.mpucp.suppose_grow_time[RequestingDuckIndex]);
    }
}
