/*
 * Runs a two-page item shop panel. A page request is clamped to 0 or 1, and the grid is redrawn
 * only when the page changes or a redraw is forced. A redraw blanks and hides every grid record,
 * fills the records for the current page, sets the page title and moves to the buy-item page.
 * Buying takes two steps: handlePurchaseBehavior checks the limits and the money, stores the slot
 * and cost in fields, and asks for confirmation. processPurchase then spends those stored values,
 * so it depends on a prior handlePurchaseBehavior call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPageUseItemShopShow : MonoBehaviour {
    public MainPageUseMainFlow gfc;
    public GameObject targetPanel;
    public int page;
    /// <summary>
    /// Records shown per page. It is also the stride that maps page and index to a player item
    /// slot: page 1, index 2 gives slot 7.
    /// </summary>
    public int AvailableRecordQuan = 5;
    private int itemSlotPos;
    private int itemNeedCost;
	// Use this for initialization
	void Start () {
        gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
        targetPanel = gfc.BuyItemPanel;
        // Starting at -1 means the first updatePanel call always redraws, since refreshPageNum
        // clamps to 0 or 1 and never matches -1.
        page = -1;
    }

    public void updateToPrev()
    {
        this.updatePanel(page - 1);
    }
    public void updateToNext()
    {
        this.updatePanel(page + 1);
    }
    /// <summary>
    /// A redraw happens when the clamped page differs from the current one. For example, on page 1,
    /// updateToNext asks for 2, which clamps to 1 and matches, so nothing is redrawn unless
    /// forceUpdate is set.
    /// </summary>
    public void updatePanel(int _page = -1, bool forceUpdate = false)
    {
        if (!this.refreshPageNum(_page) || (forceUpdate))
        {
            updatePanelProcess();
        }
    }
    private void updatePanelProcess()
    {
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        // StartCoroutine runs delRecord's loop at once, up to its yield, so the records are
        // cleared before applyDataToRecord fills them.
        StartCoroutine(delRecord());
        applyDataToRecord();
        targetPanel.transform.Find("CurPageLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_item_shop_page_category_" + page + "_title");
        gfc.phm.showPanel(false, false, false, false, string.Empty);
        gfc.phm.gotoPage(PageState.PAGE_STOCK_BUYITEM, true);
    }
    private void applyDataToRecord()
    {
        // The loop is bounded by the count PageUtility reports for this page. A grid child named
        // RecordSprite_N must exist for each slot it covers.
        Dictionary<string, int> pageInfo = PageUtility.pageRecordHandle(gfc.class_shoprl.getRecordList(page).getRecordListLength(), AvailableRecordQuan, page);
        for (int slot = 0; slot < pageInfo["RecordCountOnThisPage"]; slot++)
        {
            Transform myRecord = targetPanel.transform.Find("Scroll View/Grid/RecordSprite_" + slot);
            myRecord.Find("DescLabel").GetComponent<UILabel>().text = this.gfc.class_shoprl.getRecordList(page).getRecordList(slot).getDesc();
            myRecord.Find("Label").GetComponent<UILabel>().text = this.gfc.class_shoprl.getRecordList(page).getRecordList(slot).getName();
            myRecord.Find("CostLabel").GetComponent<UILabel>().text = LanguageSetting.getString("DUCK_MONEY_UNIT") + this.gfc.class_shoprl.getRecordList(page).getRecordList(slot).getCost();
            StartCoroutine(LoadWWWUtility.loadImg("icon_item/" + this.gfc.class_shoprl.getRecordList(page).getRecordList(slot).getId(), myRecord.Find("Texture").GetComponent<UITexture>()));
            // Only filled records are shown again. The rest stay hidden from delRecord.
            myRecord.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Returns true when the clamped page equals the current page, and stores the clamped page in
    /// either case.
    /// </summary>
    private bool refreshPageNum(int _page)
    {
        bool sameAsBefore = false;
        if (_page < 0)
        {
            _page = 0;
        }
        if (_page > 1)
        {
            _page = 1;
        }
        if (page == _page)
        {
            sameAsBefore = true;
        }
        page = _page;
        return sameAsBefore;
    }
    public IEnumerator delRecord()
    {
        Transform target = targetPanel.transform.Find("Scroll View/Grid");
        for (int child = 0; child < target.childCount; child++)
        {
            target.GetChild(child).gameObject.transform.Find("Label").GetComponent<UILabel>().text = "";

            // The loaded icon texture is destroyed before its reference is cleared, so each redraw
            // releases the icons from the previous one.
            Destroy(target.GetChild(child).gameObject.transform.Find("Texture").GetComponent<UITexture>().mainTexture);
            target.GetChild(child).gameObject.transform.Find("Texture").GetComponent<UITexture>().mainTexture = null;

            target.GetChild(child).gameObject.SetActive(false);
        }
        yield return null;
    }

    public void handlePurchaseBehavior(GameObject record, int index)
    {
        Debug.Log("handlePurchaseBehavior: "+page+"/"+index+" "+(page * AvailableRecordQuan + index));
        itemSlotPos = page * AvailableRecordQuan + index;
        // The cost is stored as text and parsed here. It is kept so processPurchase charges the
        // same amount that was confirmed.
        itemNeedCost = int.Parse(gfc.class_shoprl.getRecordList(page).getRecordList(index).getCost());
        // The first item of page 0 maps to slot 0. It is refused once its count reaches
        // DUCK_CAN_HOLD_SPACE_MAX minus DUCK_CAN_HOLD_SPACE_MIN.
        if ((page == 0) && (index == 0) && (itemSlotPos == 0))
        {
            int maxSlotRow = DataMaster.DUCK_CAN_HOLD_SPACE_MAX - DataMaster.DUCK_CAN_HOLD_SPACE_MIN;
            if (DataMaster.PlayerData.getItemSlot(0) >= maxSlotRow)
            {
                gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_item_shop_special_add_duck_space_reach_max"));
                return;
            }
        }
        if (itemNeedCost > DataMaster.PlayerData.getMoney())
        {
            gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_item_shop_alert_not_enough_money"));
        }
        else
        {
            // Tags the pending confirmation so the confirm handler can tell that a purchase is
            // waiting.
            gfc.phm.setWhichConfirmActionIsWaiting("purchase_item_asking_confirm");
            gfc.phm.showPanel(
                false, false, false, true, 
                LanguageSetting.getString("main_page_item_shop_confirm_ask_firm_curr_quan_begin_text")
                +DataMaster.PlayerData.getItemSlot(itemSlotPos)
                +LanguageSetting.getString("main_page_item_shop_confirm_ask_firm_curr_quan_end_text")
                +"，"+ LanguageSetting.getString("main_page_item_shop_confirm_ask_begin_text")
                + LanguageSetting.getString("DUCK_MONEY_UNIT") + itemNeedCost
                + LanguageSetting.getString("main_page_item_shop_confirm_ask_end_text")
                );
        }
    }

    public void processPurchase()
    {
        // Uses the slot and cost stored by the last handlePurchaseBehavior call.
        DataMaster.PlayerData.changeMoney(-itemNeedCost);
        DataMaster.PlayerData.changeItemSlot(itemSlotPos, 1);
        // Slot 0 also raises the hold limit after its count goes up.
        processPurchaseSpecialCase();
        // Saves only after the money, the slot and any special case have all been applied.
        gfc.SaveTmpData();
        gfc.mpubds.updateAfterPurchaseItem();

        gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_item_shop_buy_success_text"));
        //測試
        Debug.Log("$" + DataMaster.PlayerData.getMoney() + " Item: " + DataMaster.PlayerData.getItemSlot(0) + ";" + DataMaster.PlayerData.getItemSlot(1) + ";" + DataMaster.PlayerData.getItemSlot(2) + ";" + DataMaster.PlayerData.getItemSlot(3) + ";" + DataMaster.PlayerData.getItemSlot(4) + ";" + DataMaster.PlayerData.getItemSlot(5) + ";" + DataMaster.PlayerData.getItemSlot(6) + ";" + DataMaster.PlayerData.getItemSlot(7) + ";" + DataMaster.PlayerData.getItemSlot(8));
    }
    private void processPurchaseSpecialCase()
    {
        switch (itemSlotPos)
        {
            case 0:
                DataMaster.PlayerData.addHoldLimit();
                break;
        }
    }
}
