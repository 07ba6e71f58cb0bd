/*
 * Button handlers for the main screen's panels. Each one first checks gfc.phm.checkNoSituation and
 * usually that the current page matches the button's panel, then hands work to the component on
 * gfc that owns that page. Record buttons pass a number taken from the text after the first
 * underscore of the tapped object's name, so their names must follow that pattern or int.Parse
 * throws. A tap on the wrong page, or while checkNoSituation fails, is ignored.
 */
using UnityEngine;

public class MainPageUseButtonAction : MonoBehaviour {

	public MainPageUseMainFlow gfc;

	void Start() {
		// Found by name at start; every handler below reads it, so it must be assigned before any
		// button is clicked.
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
	}


	// ==================================================

	public void BasePanelTopMainFarmBtnClick() {
		// Going to the main page is skipped when it is already shown.
		if (gfc.phm.checkNoSituation() && !gfc.phm.checkIsTargetPage(PageState.PAGE_MAIN)) {
			gfc.phm.gotoPage (PageState.PAGE_MAIN,true);
		}
	}
	public void BasePanelTopInletBtnClick() {
		if (gfc.phm.checkNoSituation() && !gfc.phm.checkIsTargetPage(PageState.PAGE_STOCK)) {
			// Stock, record and system pages are opened through their own updatePanel, which
			// builds the page, rather than by a direct gotoPage call.
			gfc.mpustocks.updatePanel ();
		}
	}
	public void BasePanelTopRecordBtnClick() {
		if (gfc.phm.checkNoSituation() && !gfc.phm.checkIsTargetPage(PageState.PAGE_OTHER_RECORD)) {
			gfc.mpurs.updatePanel ();
		}
	}
	public void BasePanelTopOtherBtnClick() {
		if (gfc.phm.checkNoSituation() && !gfc.phm.checkIsTargetPage(PageState.PAGE_OTHER_SYSTEM)) {
			gfc.mpuos.updatePanel ();
		}
	}

	public void OtherSystemPanelRecordBtnClick(GameObject record) {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_OTHER_SYSTEM)) {
			// Example: a record named "Btn_2" is passed as index 2.
			gfc.mpuos.applyActionToBtn (record, int.Parse (record.name.SplitString ("_") [1]));
		}
	}

	public void OtherPanelRecordBackBtnClick() {
		if (gfc.phm.checkNoSituation()) {
				// Back works only from the two detail pages: from the record detail it returns to the
				// stored previous page, from the breeding role list it rebuilds the duck list.
				if (gfc.phm.checkIsTargetPage (PageState.PAGE_OTHER_RECORDDETAIL)) {
					gfc.phm.gotoPage (gfc.phm.prePageState,true);
				} else if (gfc.phm.checkIsTargetPage (PageState.PAGE_OTHER_STOCKDETAIL)) {
					// The duck list's rows went when it was left, so it is built again.
					gfc.mpuisds.updatePanel ();
				}
		}
	}

	public void OtherRecordPanelRecordBtnClick(GameObject record) {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_OTHER_RECORD)) {
			gfc.mpurs.applyActionToBtn (record, int.Parse (record.name.SplitString ("_") [1]));
		}
	}

	public void OtherStockPanelRecordBtnClick(GameObject record) {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_STOCK)) {
			gfc.mpustocks.applyActionToBtn (record, int.Parse (record.name.SplitString ("_") [1]));
		}
	}

	public void OtherIncubatePanelRecordBtnClick(GameObject record) {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_INCUBATE)) {
			gfc.mpuincubates.applyActionToBtn (record, int.Parse (record.name.SplitString ("_") [1]));
		}
	}



	public void SellRecordPanelPrevBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_OTHER_SELL_RECORDDETAIL)) {
			gfc.mpusrs.updateToPrev ();
		}
	}
	public void SellRecordPanelNextBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_OTHER_SELL_RECORDDETAIL)) {
			gfc.mpusrs.updateToNext ();
		}
	}
	public void SellRecordPanelCloseBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_OTHER_SELL_RECORDDETAIL)) {
			gfc.phm.gotoPage (PageState.PAGE_OTHER_RECORD, true);
		}
	}


	public void NoticePanelPrevBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_OTHER_MEMBER_LIST_NOTICEDETAIL)) {
			gfc.mpunps.updateToPrev ();
		}
	}
	public void NoticePanelNextBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_OTHER_MEMBER_LIST_NOTICEDETAIL)) {
			gfc.mpunps.updateToNext ();
		}
	}
	public void NoticePanelCloseBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_OTHER_MEMBER_LIST_NOTICEDETAIL)) {
			gfc.phm.gotoPage (PageState.PAGE_OTHER_SYSTEM, true);
		}
	}

	public void RankRecordPanelYourRankBtnClick() {
		if (gfc.phm.checkNoSituation () ) {
			// The rank buttons check no page, so they act whenever checkNoSituation passes; 0
			// selects the player's own rank view and 1 the top 100.
			gfc.mpuranks.updatePanel(gfc.mpuranks.reqList, 0);
		}
	}
	public void RankRecordPanelTop100BtnClick() {
		if (gfc.phm.checkNoSituation () ) {
			gfc.mpuranks.updatePanel(gfc.mpuranks.reqList, 1);
		}
	}
	public void RankRecordPanelCloseBtnClick() {
		if (gfc.phm.checkNoSituation () ) {
			gfc.phm.gotoPage (PageState.PAGE_OTHER_RECORD, true);
		}
	}


	public void DrawPanelBackBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_STOCK_DRAW)) {
			gfc.phm.gotoPage (PageState.PAGE_STOCK, true);
		}
	}

	public void DrawPanelRecordBtnClick(GameObject record) {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_STOCK_DRAW)) {
			// Draw records go to the component on gfc.mpuds with the parsed index.
			gfc.mpuds.handleDrawBehavior (record, int.Parse (record.name.SplitString ("_") [1]));
		}
	}


	public void GotDuckPanelBackBtnClick() {
		if (gfc.phm.checkNoSituation ()) {
			// The same back button finishes the got-duck panel with false after a draw and true
			// after incubation.
			if (gfc.phm.checkIsTargetPage (PageState.PAGE_STOCK_DRAW)) {
				gfc.mpugus.finish (false);
			} else if (gfc.phm.checkIsTargetPage (PageState.PAGE_INCUBATE_GOT_DUCK)) {
				gfc.mpugus.finish (true);
			}
		}
	}

	public void GoEggPanelBackBtnClick() {
		if (gfc.phm.checkNoSituation ()) {
			// No page check here; finish runs whenever checkNoSituation passes.
			gfc.mpuges.finish ();
		}
	}

	public void BuyItemPanelPrevBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_STOCK_BUYITEM)) {
			gfc.mpuiss.updateToPrev ();
		}
	}
	public void BuyItemPanelNextBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_STOCK_BUYITEM)) {
			gfc.mpuiss.updateToNext ();
		}
	}
	public void BuyItemPanelCloseBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_STOCK_BUYITEM)) {
			gfc.phm.gotoPage (PageState.PAGE_STOCK, true);
		}
	}
	public void BuyItemPanelRecordBtnClick(GameObject record) {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_STOCK_BUYITEM)) {
			// Purchases from the item shop are passed the tapped object and its parsed index.
			gfc.mpuiss.handlePurchaseBehavior (record, int.Parse (record.name.SplitString ("_") [1]));
		}
	}



	public void PurchasePanelCloseBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_PURCHASE)) {
			gfc.phm.gotoPage (PageState.PAGE_STOCK, true);
		}
	}
	public void PurchasePanelRecordBtnClick(GameObject record) {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_PURCHASE)) {
			// Only the parsed index is passed on to MainPageUseBuyCoinShow.
			gfc.mpubcs.handlePurchaseBehavior (int.Parse (record.name.SplitString ("_") [1]));
		}
	}


	public void QrCodeGenPanelCloseBtnClick() {
		// One close button serves both the generated code page and the incubate send page, each
		// with its own close handler.
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_QRCODE_GEN)) {
			gfc.qrgen.ClosePanelBehavior ();
		} else if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_QRCODE_INCUBATE_SEND)) {
			gfc.mpuisends.ClosePanelBehavior ();
		}
	}
	public void QrCodeScanPanelCloseBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_QRCODE_SCAN)) {
			gfc.qrscan.ClosePanelBehavior ();

		}
	}

	public void AtlasPanelPrevBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_ATLAS)) {
			gfc.mpuas.updateToPrev ();
		}
	}
	public void AtlasPanelNextBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_ATLAS)) {
			gfc.mpuas.updateToNext ();
		}
	}

	public void DuckGrowingDetailPanelBackBtnClick() {
		// Overlay panels are gated by their own active state instead of the page state.
		if (gfc.phm.checkNoSituation () && gfc.DuckDataPanel.activeSelf) {
			gfc.mpugdds.finish ();
		}
	}

	public void DuckAskFeedConfirmBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.AskFoodPanel.activeSelf) {
			gfc.mpafs.ProcessFeed ();
		}
	}

	public void DuckAskSellConfirmBtnClick() {
		// Selling needs the sell panel to be open while the main page is current.
		if (gfc.phm.checkNoSituation () && gfc.SellPanel.activeSelf && gfc.phm.checkIsTargetPage(PageState.PAGE_MAIN)) {
			gfc.mpusells.ProcessSell ();
		}
	}

	public void EggPanelRequestBtnClick(GameObject record) {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_MAIN)) {
			// The third flag is set before init, as MainPageUseBuyCoinShow.updatePanelProcess does
			// while it works.
			gfc.phm.showPanel (false, false, true, false, string.Empty);
			gfc.mpueggps.init (int.Parse (record.name.SplitString ("_") [1]));
		}
	}

	public void IncubateSelectDuckPanelBackBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_INCUBATE_SELECT_DUCK)) {
			// Goes back by reusing the stock tab handler; its page check passes because the
			// current page is the duck selection page, not the stock page.
			BasePanelTopInletBtnClick ();
		}
	}
	public void IncubateSelectDuckPanelDuckSeletedBtnClick(GameObject record) {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_INCUBATE_SELECT_DUCK)) {
			gfc.phm.showPanel (false, false, true, false, string.Empty);
			gfc.mpuisds.vaildateSelectDuckStatus ((int.Parse (record.name.SplitString ("_") [1])));
		}
	}

	public void TutorialPanelNextBgBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.TutorialPanel.activeSelf) {
			// The background tap passes false and the front button passes true to the same Touch
			// method.
			gfc.mputts.Touch (false);
		}
	}
	public void TutorialPanelNextFrontBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.TutorialPanel.activeSelf) {
			gfc.mputts.Touch (true);
		}
	}

	public void IncubateReceiveConfirmBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_QRCODE_INCUBATE_RECEIVE)) {
			// Both receive buttons need the incubate receive page to be current.
			gfc.mpuireceives.PassValueToServer ();
		}
	}
	public void IncubateReceiveBackBtnClick() {
		if (gfc.phm.checkNoSituation () && gfc.phm.checkIsTargetPage(PageState.PAGE_QRCODE_INCUBATE_RECEIVE)) {
			gfc.mpuireceives.ReturnToPrevPage ();
		}
	}
}
