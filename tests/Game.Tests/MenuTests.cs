// The farm's menus: the top bar's three lists and what each row opens, run as a new player
// through the host's farm scene and the server stand-in.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts from a freshly registered player, so each menu is checked against a brand-new
/// account.
/// </summary>
public class MenuTests : FarmTest
{

	/// <summary>A new player on the farm after tutorial 0 (5000 money, the one duck it drew).</summary>
	protected void ToFarm()
	{
		// Besides NewFarm's one-duck check, the got-duck popup must be closed and the starting
		// money must be 5000.
		NewFarm();
		Assert.False(M.GotDuckPanel.activeSelf);
		Assert.Equal(5000, Money);
	}

	/// <summary>Host commands that must all be taken (no "!" line).</summary>
	protected string Act(params string[] lines)
	{
		string o = Do(lines);
		// The host starts a refused command's line with "!"; the prefixed newline lets the check
		// also catch one on the first line.
		Assert.DoesNotContain("\n!", "\n" + o);
		return o;
	}

	/// <summary>The names of the active children (Find would make a missing placeholder child).</summary>
	protected static string[] Children(Transform t)
	{
		// Inactive rows are left out, so a grid with spare pooled rows reports only what the
		// player sees.
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).Where(c => c.gameObject.activeSelf).Select(c => c.name).ToArray();
	}
	protected string Row(int i) { return Text(M.OtherPanel, "Scroll View/Grid/Record_" + i + "/Label"); }
	protected string[] Rows()
	{
		// Gives "name=label" pairs in child order, so one array comparison checks both which rows
		// show and what they say.
		return Children(M.OtherPanel.transform.Find("Scroll View/Grid")).Select(n => n + "=" + Text(M.OtherPanel, "Scroll View/Grid/" + n + "/Label")).ToArray();
	}
	/// <summary>A label's text with its NGUI colour codes.</summary>
	protected static string Raw(GameObject panel, string path) { return panel.transform.Find(path).GetComponent<UILabel>().text; }

	/// <summary>Sells the farm's duck Duck_0 to the UFO, back on the main page.</summary>
	protected void SellDuck()
	{
		// Dragging onto the sell board opens the confirm dialog. The sale alert can take a few
		// frames, hence the wait of up to 10 s.
		Act("drag Duck_0 MainPanel/SellBoard/Grid", "wait 1", "click DuckAskSellConfirmBtnClick");
		RunUntil(() => Phm.showAlertPanel, 10);
		Act("click OnClickAlert", "wait 1");
		Assert.Equal(PageState.PAGE_MAIN, Phm.pageState);
	}

	// ---- the top bar's lists ----

	[Fact]
	public void ShopMenuRowsEachOpenTheirPageAndComeBack()
	{
		ToFarm();
		Act("click BasePanelTopInletBtnClick", "wait 0.06");
		Assert.Equal(PageState.PAGE_STOCK, Phm.pageState);
		Assert.True(M.OtherPanel.activeSelf);
		// The shop list has four rows; each one is opened in turn and closed back to this list.
		Assert.Equal(new[] { "Record_0=購買鴨仔", "Record_1=購買設備", "Record_2=外匯交易", "Record_3=生蛋繁殖" }, Rows());
		Act("wait 1", "click OtherStockPanelRecordBtnClick Record_0", "wait 0.5");
		Assert.Equal(PageState.PAGE_STOCK_DRAW, Phm.pageState);
		Assert.True(M.DrawPanel.activeSelf);
		Act("click DrawPanelBackBtnClick", "wait 0.5", "click OtherStockPanelRecordBtnClick Record_1", "wait 0.5");
		Assert.Equal(PageState.PAGE_STOCK_BUYITEM, Phm.pageState);
		Assert.True(M.BuyItemPanel.activeSelf);
		Act("click BuyItemPanelCloseBtnClick", "wait 0.5", "click OtherStockPanelRecordBtnClick Record_2", "wait 0.5");
		Assert.Equal(PageState.PAGE_PURCHASE, Phm.pageState);
		Assert.True(M.PurchasePanel.activeSelf);
		Act("click PurchasePanelCloseBtnClick", "wait 0.5", "click OtherStockPanelRecordBtnClick Record_3", "wait 0.5");
		Assert.Equal(PageState.PAGE_INCUBATE_SELECT_DUCK, Phm.pageState);
		Assert.True(M.IncubateSelectDuckPanel.activeSelf);
		Act("click IncubateSelectDuckPanelBackBtnClick", "wait 0.5");
		Assert.Equal(PageState.PAGE_STOCK, Phm.pageState);
		// After all four round trips the stock page still holds its four rows.
		Assert.Equal(4, Rows().Length);
	}

	[Fact]
	public void RecordsMenuRowsOpenTheAtlasTheSalesHistoryAndTheThreeLeaderboards()
	{
		ToFarm();
		Act("click BasePanelTopRecordBtnClick", "wait 0.5");
		Assert.Equal(PageState.PAGE_OTHER_RECORD, Phm.pageState);
		Assert.Equal(new[] { "Record_0=圖鑑", "Record_1=出貨歷史", "Record_2=場主排名", "Record_3=出賣排名", "Record_4=圖鑑排名" }, Rows());

		Act("click OtherRecordPanelRecordBtnClick Record_0", "wait 0.5");
		Assert.Equal(PageState.PAGE_ATLAS, Phm.pageState);
		Assert.True(M.AtlasPanel.activeSelf);
		Act("click OtherPanelRecordBackBtnClick", "wait 0.5");
		Assert.Equal(PageState.PAGE_OTHER_RECORD, Phm.pageState);

		// With no sales: an alert, and the page stays.
		Act("click OtherRecordPanelRecordBtnClick Record_1");
		Assert.Equal("您暫時沒有出貨歷史", AlertText());
		Assert.Equal(PageState.PAGE_OTHER_RECORD, Phm.pageState);
		Act("click OnClickAlert");

		// The first board's title ("收入排名") differs from its row label ("場主排名"); the other two
		// match their rows.
		string[] titles = { "收入排名", "出賣排名", "圖鑑排名" };
		for (int i = 0; i < 3; i++)
		{
			Act("click OtherRecordPanelRecordBtnClick Record_" + (i + 2), "wait 0.5");
			Assert.True(M.RankPanel.activeSelf);
			Assert.Equal(titles[i], Text(M.RankPanel, "TitleLabel"));
			Act("click RankRecordPanelCloseBtnClick", "wait 0.5");
			Assert.Equal(PageState.PAGE_OTHER_RECORD, Phm.pageState);
		}
	}

	[Fact]
	public void OtherMenuRowsOpenNoticesHelpAndTheTerms()
	{
		ToFarm();
		Act("click BasePanelTopOtherBtnClick", "wait 0.5");
		Assert.Equal(PageState.PAGE_OTHER_SYSTEM, Phm.pageState);
		Assert.Equal(new[] { "Record_0=最新資訊", "Record_1=說明", "Record_2=聲音(開)", "Record_3=使用條款", "Record_4=易手資料", "Record_5=離開遊戲" }, Rows());

		Act("click OtherSystemPanelRecordBtnClick Record_0", "wait 0.5");
		Assert.True(M.NoticePanel.activeSelf);
		Assert.Equal("最新資訊", Text(M.NoticePanel, "TitleLabel"));
		Act("click NoticePanelCloseBtnClick", "wait 0.5", "click OtherSystemPanelRecordBtnClick Record_1", "wait 0.5");
		Assert.Equal("說明", Text(M.NoticePanel, "TitleLabel"));
		Act("click NoticePanelCloseBtnClick", "wait 0.5");
		Assert.Equal(PageState.PAGE_OTHER_SYSTEM, Phm.pageState);

		// The terms, left through the top bar.
		Act("click OtherSystemPanelRecordBtnClick Record_3", "wait 0.5");
		Assert.Equal(3, Phm.pageState);
		Assert.True(M.AcceptPanel.activeSelf);
		Assert.False(M.OtherPanel.activeSelf);
		Act("click BasePanelTopOtherBtnClick", "wait 0.5");
		Assert.Equal(PageState.PAGE_OTHER_SYSTEM, Phm.pageState);
		Assert.Equal(6, Rows().Length);
	}

	// ---- the shop ----

	[Fact]
	public void DrawingADucklingTakesItsCostShowsItsStarsAndPutsItOnTheFarmUntilMoneyOrSpaceRunsOut()
	{
		ToFarm();
		Act("click BasePanelTopInletBtnClick", "wait 0.5", "click OtherStockPanelRecordBtnClick Record_0", "wait 0.5");
		Assert.Equal("A級鴨", Text(M.DrawPanel, "Scroll View/Grid/RecordSprite_0/Label"));
		// Raw keeps the red colour code the A price label carries.
		Assert.Equal("[ff0000]需要$2500[-]", Raw(M.DrawPanel, "Scroll View/Grid/RecordSprite_0/MoneyLabel"));
		Assert.Equal("$ 5,000", Text(M.DrawPanel, "MoneyBgSprite/Label"));
		Assert.Equal("1/5隻", Text(M.DrawPanel, "HoldBgSprite/Label"));

		Act("click DrawPanelRecordBtnClick RecordSprite_0");
		// Waits until the popup is up and no dialog or load is pending.
		RunUntil(() => M.GotDuckPanel.activeSelf && Phm.checkNoSituation(), 5);
		Assert.Equal("您從A級鴨中獲得的鴨為", Text(M.GotDuckPanel, "CurPageLabel"));
		Assert.Contains(Text(M.GotDuckPanel, "DescLabel"), new[] { "無偏好", "有偏食" });
		// The tutorial duck sits at index 0, so the newly drawn one is 1.
		Duck drawn = M.class_duck.getDuckList(1);
		// Counts lit sprites among the first five StarPanel children. The count must match the
		// duck's rarity and, for the A pool, lie between 3 and 5.
		int stars = Enumerable.Range(0, 5).Count(i => M.GotDuckPanel.transform.Find("StarPanel").GetChild(i).GetComponent<UISprite>().spriteName == "star_on");
		Assert.InRange(stars, 3, 5);
		Assert.Equal(drawn.getBasic().getDuckRare(), stars.ToString());
		Assert.Equal("$ 2,500", Text(M.DrawPanel, "MoneyBgSprite/Label"));
		Assert.Equal("2/5隻", Text(M.DrawPanel, "HoldBgSprite/Label"));
		// The 1.2 s wait lets the popup's opening tween end, so the back tap is taken.
		Act("wait 1.2", "click GotDuckPanelBackBtnClick");
		Assert.False(M.GotDuckPanel.activeSelf);

		// Three C pool ducks fill the five places.
		for (int k = 0; k < 3; k++)
		{
			Act("click DrawPanelRecordBtnClick RecordSprite_2");
			RunUntil(() => Phm.checkNoSituation(), 5);
			Act("wait 1.2", "click GotDuckPanelBackBtnClick");
		}
		Assert.Equal("5/5隻", Text(M.DrawPanel, "HoldBgSprite/Label"));
		Act("click DrawPanelRecordBtnClick RecordSprite_2");
		// At 5/5 and $1000, the $500 C draw gives the full-places alert. The $2500 A draw then
		// gives the money alert, so here money is checked before space.
		Assert.Equal("可養鴨仔數目已達上限，無法購買", AlertText());
		Act("click OnClickAlert", "click DrawPanelRecordBtnClick RecordSprite_0", "wait 0.5");
		Assert.Equal("金錢不足，無法購買", AlertText());
		Assert.False(M.GotDuckPanel.activeSelf);
		Assert.Equal(1000, Money);

		Act("click OnClickAlert", "click BasePanelTopMainFarmBtnClick", "wait 0.5");
		// Each of the five farm ducks has its AI component.
		for (int i = 0; i < 5; i++) Assert.NotNull(M.DuckPanel.transform.Find("Duck_" + i).GetComponent<MainPageUseDuckAI>());
		Assert.Equal("1000", MainLabel("MoneyQuanLabel"));
	}

	[Fact]
	public void BuyingItemsInBothCategoriesAsksFirstThenTakesTheMoneyAndAddsTheItem()
	{
		ToFarm();
		Act("click BasePanelTopInletBtnClick", "wait 0.5", "click OtherStockPanelRecordBtnClick Record_1", "wait 0.5");
		Assert.Equal("鴨仔用", Text(M.BuyItemPanel, "CurPageLabel"));
		Assert.Equal("流感針", Text(M.BuyItemPanel, "Scroll View/Grid/RecordSprite_1/Label"));
		Assert.Equal("$300", Text(M.BuyItemPanel, "Scroll View/Grid/RecordSprite_1/CostLabel"));

		// No keeps everything as it was.
		Act("click BuyItemPanelRecordBtnClick RecordSprite_1");
		// The confirm text carries the owned count (1) and the price ($300).
		Assert.Equal("您現在擁有1件同類物件，要使用$300購買嗎？", Text(Phm.ConfirmPanel, "Button/Label"));
		Act("click OnClickConfirmNo", "wait 0.1");
		Assert.True(Phm.checkNoSituation());
		Assert.Equal(5000, Money);

		Act("click BuyItemPanelRecordBtnClick RecordSprite_1", "click OnClickConfirmYes", "wait 0.1");
		Assert.Equal("多謝惠顧", AlertText());
		Act("click OnClickAlert");
		Assert.Equal(4700, Money);
		// The flu shot slot goes from 1 to 2 for $300 (5000 → 4700).
		Assert.Equal(2, DataMaster.PlayerData.getItemSlot(1));
		Assert.Equal("2", MainLabel("ItemBoard/ItemSlot_1/Label"));

		// The extra duck place raises the hold limit.
		Act("click BuyItemPanelRecordBtnClick RecordSprite_0", "click OnClickConfirmYes", "wait 0.1", "click OnClickAlert");
		// The extra place costs $1000 (4700 → 3700) and raises the hold limit from 5 to 6.
		Assert.Equal(6, DataMaster.PlayerData.getHoldLimit());
		Assert.Equal(3700, Money);

		// The egg items: slots 5-8.
		Act("click BuyItemPanelNextBtnClick", "wait 0.1");
		Assert.Equal("生蛋用", Text(M.BuyItemPanel, "CurPageLabel"));
		Assert.Equal("清潔布", Text(M.BuyItemPanel, "Scroll View/Grid/RecordSprite_1/Label"));
		// The egg page shows four items, and RecordSprite_1 maps to slot 6, so sprite i is slot
		// 5+i. The $100 cloth takes 3700 to 3600.
		Assert.False(M.BuyItemPanel.transform.Find("Scroll View/Grid/RecordSprite_4").gameObject.activeSelf);
		Act("click BuyItemPanelRecordBtnClick RecordSprite_1", "click OnClickConfirmYes", "wait 0.1", "click OnClickAlert");
		Assert.Equal(2, DataMaster.PlayerData.getItemSlot(6));
		Assert.Equal(3600, Money);
		Assert.Equal("金錢:", MainLabel("MoneyTypeLabel"));
		Assert.Equal("3600", MainLabel("MoneyQuanLabel"));

		// The purchase is the player's state on the server too: a new run of the app keeps it.
		Reopen();
		Assert.Equal(3600, Money);
		Assert.Equal(6, DataMaster.PlayerData.getHoldLimit());
		Assert.Equal(2, DataMaster.PlayerData.getItemSlot(6));
	}

	[Fact]
	public void BuyingCoinsShowsTheIapPricesAndCreditsNothingWhetherTheStoreCancelsOrTheServerRefuses()
	{
		ToFarm();
		Act("click BasePanelTopInletBtnClick", "wait 0.5", "click OtherStockPanelRecordBtnClick Record_2", "wait 0.5");
		Assert.Equal("HKD 38", Text(M.PurchasePanel, "Scroll View/Grid/RecordSprite_1/Label"));
		Assert.Equal("$12000", Text(M.PurchasePanel, "Scroll View/Grid/RecordSprite_1/TargetLabel"));
		Assert.Equal("HKD 448", Text(M.PurchasePanel, "Scroll View/Grid/RecordSprite_3/Label"));

		Act("click PurchasePanelRecordBtnClick RecordSprite_1", "wait 0.5");
		// Without the test switch the store cancels, and money stays at 5000.
		Assert.Equal("購買取消", AlertText());
		Act("click OnClickAlert");
		Assert.Equal(5000, Money);

		try
		{
			// The store now reports paid, and the server refuses to verify the purchase. The
			// switch is reset in finally so a failed assertion can't carry it into later tests.
			Soomla.SoomlaStore.answerPaidForTest(true);
			Act("click PurchasePanelRecordBtnClick RecordSprite_1");
			RunUntil(() => Phm.showAlertPanel, 5);
		}
		finally { Soomla.SoomlaStore.answerPaidForTest(false); }
		Assert.Equal("未能核實今次購買，交易未有完成", AlertText());
		Act("click OnClickAlert", "wait 0.5");
		Assert.Equal(5000, Money);
		Assert.Equal("5000", MainLabel("MoneyQuanLabel"));
		// A refused purchase credits nothing and leaves the coin page open.
		Assert.Equal(PageState.PAGE_PURCHASE, Phm.pageState);
	}

	// ---- the records and the other menu's pages ----

	[Fact]
	public void AtlasCountsTwoSalesOfOneKindOnceEachShowsTheDetailsAndTurnsPages()
	{
		ToFarm();
		// Two ducks of one kind sold in one session.
		AddServerDuck((string)Get(ServerDuck(0), "DuckId"), 0.5);
		Reopen();
		SellDuck();
		SellDuck();
		Act("click BasePanelTopRecordBtnClick", "wait 0.5", "click OtherRecordPanelRecordBtnClick Record_0", "wait 0.5");
		// Two sales of one kind count once: 1 of 72 kinds, on 12 pages.
		Assert.Equal("完成1/72", Text(M.AtlasPanel, "QuanLabel"));
		Assert.Equal("1/12", Text(M.AtlasPanel, "PageLabel"));
		Assert.Equal("普通鴨", Text(M.AtlasPanel, "BgSprite/Button_0/Label"));
		// Only the sold kind's button gets a click handler; the unsold one next to it has none.
		Assert.Equal(1, M.AtlasPanel.transform.Find("BgSprite/Button_0").GetComponent<UIButton>().onClick.Count);
		Assert.Empty(M.AtlasPanel.transform.Find("BgSprite/Button_1").GetComponent<UIButton>().onClick);

		// The sold duck's entry.
		Act("click AtlasClickShowDetail 0", "wait 1");
		Assert.True(M.DuckDetailPanel.activeSelf);
		Assert.Equal("普通鴨", Text(M.DuckDetailPanel, "FadeUsePanel/NameLabel"));
		var sales = Enumerable.Range(0, 2).Select(i => M.class_srl.getRecordList(i)).ToArray();
		// The detail ends with the sale count (2), the higher of the two prices and the higher
		// weight.
		Assert.EndsWith("\n2\n" + sales.Max(r => int.Parse(r.getSoldPrice())) + "\n" + sales.Max(r => int.Parse(r.getSoldWeight())) + "g",
			Text(M.DuckDetailPanel, "FadeUsePanel/ResLabel"));
		Act("click MainPageUseAtlasDuckDetailShow.finish");
		Assert.False(M.DuckDetailPanel.activeSelf);

		// Next twice then Prev: page 1 → 3 → 2, with the completed count unchanged.
		Act("click AtlasPanelNextBtnClick", "click AtlasPanelNextBtnClick", "wait 0.1");
		Assert.Equal("3/12", Text(M.AtlasPanel, "PageLabel"));
		Assert.Equal("完成1/72", Text(M.AtlasPanel, "QuanLabel"));
		Act("click AtlasPanelPrevBtnClick", "wait 0.1");
		Assert.Equal("2/12", Text(M.AtlasPanel, "PageLabel"));
		// Back from a turned page still leads to the records menu.
		Act("click OtherPanelRecordBackBtnClick", "wait 0.5");
		Assert.Equal(PageState.PAGE_OTHER_RECORD, Phm.pageState);
		Assert.Equal(5, Rows().Length);
	}

	[Fact]
	public void SalesHistoryListsTheSaleWithItsWeightPriceAndTime()
	{
		ToFarm();
		SellDuck();
		Act("click BasePanelTopRecordBtnClick", "wait 0.5", "click OtherRecordPanelRecordBtnClick Record_1", "wait 0.5");
		Assert.Equal(PageState.PAGE_OTHER_SELL_RECORDDETAIL, Phm.pageState);
		SellRecord sale = M.class_srl.getRecordList(0);
		// Row format: name, then "weight g/$price", then the sale time, each on its own line; a
		// second row stays hidden.
		Assert.Equal("普通鴨\n" + sale.getSoldWeight() + "g/$" + sale.getSoldPrice() + "\n" + sale.getSoldTime(),
			Text(M.SellRecordPanel, "Scroll View/Grid/RecordSprite_0/Label"));
		Assert.False(M.SellRecordPanel.transform.Find("Scroll View/Grid/RecordSprite_1").gameObject.activeSelf);
		Act("click SellRecordPanelCloseBtnClick", "wait 0.5");
		Assert.Equal(PageState.PAGE_OTHER_RECORD, Phm.pageState);
	}

	[Fact]
	public void LeaderboardsShowYourRankAndTheTop100WithYourRowInRed()
	{
		ToFarm();
		Act("click BasePanelTopRecordBtnClick", "wait 0.5", "click OtherRecordPanelRecordBtnClick Record_2", "wait 0.5");
		Assert.Equal("您的排行", Text(M.RankPanel, "DescLabel"));
		Assert.Equal("[ff0000]第1名[-]\n", Raw(M.RankPanel, "Scroll View/Grid/NumLabel"));
		Assert.Equal("[ff0000]Bob[-]\n", Raw(M.RankPanel, "Scroll View/Grid/NameLabel"));
		Assert.Equal("[ff0000]5500[-]\n", Raw(M.RankPanel, "Scroll View/Grid/RecordLabel"));
		Assert.Contains("總收入", Text(M.RankPanel, "HeaderLabel"));
		Act("click RankRecordPanelTop100BtnClick", "wait 0.1");
		Assert.Equal("頭100位", Text(M.RankPanel, "DescLabel"));
		Assert.Equal("收入排名", Text(M.RankPanel, "TitleLabel"));
		Act("click RankRecordPanelYourRankBtnClick", "wait 0.1");
		Assert.Equal("您的排行", Text(M.RankPanel, "DescLabel"));
	}

	[Fact]
	public void NoticesAndHelpTurnTheirPages()
	{
		ToFarm();
		Act("click BasePanelTopOtherBtnClick", "wait 0.5", "click OtherSystemPanelRecordBtnClick Record_0", "wait 0.5");
		Assert.Equal(PageState.PAGE_OTHER_MEMBER_LIST_NOTICEDETAIL, Phm.pageState);
		Assert.Equal("歡迎光臨！目前共有 1 位場主。", Text(M.NoticePanel, "Scroll View/Grid/Label"));
		Assert.False(M.NoticePanel.transform.Find("NextButton").gameObject.activeSelf);
		Act("click NoticePanelCloseBtnClick", "wait 0.5", "click OtherSystemPanelRecordBtnClick Record_1", "wait 0.5");
		// Help has five pages; Prev is hidden on the first, and Next then Prev gives back the same
		// text.
		Assert.Equal("1/5", Text(M.NoticePanel, "PageLabel"));
		string first = Text(M.NoticePanel, "Scroll View/Grid/Label");
		Assert.StartsWith("養鴨", first);
		Assert.False(M.NoticePanel.transform.Find("PrevButton").gameObject.activeSelf);
		Act("click NoticePanelNextBtnClick", "wait 0.1");
		Assert.Equal("2/5", Text(M.NoticePanel, "PageLabel"));
		Assert.StartsWith("餵食", Text(M.NoticePanel, "Scroll View/Grid/Label"));
		Act("click NoticePanelPrevBtnClick", "wait 0.1");
		Assert.Equal(first, Text(M.NoticePanel, "Scroll View/Grid/Label"));
	}

	[Fact]
	public void SoundSwitchTurnsEffectsOffAndTheNextRunKeepsItOff()
	{
		ToFarm();
		Act("click BasePanelTopOtherBtnClick", "wait 0.5", "click OtherSystemPanelRecordBtnClick Record_2");
		Assert.Equal("聲音(關)", Row(2));
		// Switching effects off sets NGUI's volume to 0 and writes an se record to the save data.
		Assert.Equal(0f, NGUITools.soundVolume);
		Assert.Contains("[se]1;0;", SaveAndLoadUtility.Load());

		// A new process starts with sound on until the login scene reads the saved switch.
		SoundSetting.setSEEnable(true);
		Reopen();
		Assert.False(SoundSetting.getSEEnable());
		Assert.Equal(0f, NGUITools.soundVolume);
		Act("click BasePanelTopOtherBtnClick", "wait 0.5", "click OtherSystemPanelRecordBtnClick Record_2");
		Assert.Equal("聲音(開)", Row(2));
		Assert.Equal(1f, NGUITools.soundVolume);
	}

	[Fact]
	public void TransferDetailsShowThisAccountsIdAndTransferCode()
	{
		ToFarm();
		Act("click BasePanelTopOtherBtnClick", "wait 0.5", "click OtherSystemPanelRecordBtnClick Record_4", "wait 0.5");
		Assert.Equal(DataMaster.ID, Text(M.TransInfoPanel, "IdBgSprite/Label"));
		string code = Text(M.TransInfoPanel, "PwBgSprite/Label");
		// Eight uppercase letters or digits, equal to the code the player data holds.
		Assert.Matches("^[0-9A-Z]{8}$", code);
		Assert.Equal(DataMaster.PlayerData.getTransferCode(), code);
	}

	[Fact]
	public void QuitAsksFirstAndNoKeepsTheGameRunning()
	{
		ToFarm();
		Act("click BasePanelTopOtherBtnClick", "wait 0.5", "click OtherSystemPanelRecordBtnClick Record_5");
		Assert.Equal("您是否確定要離開遊戲？", Text(Phm.ConfirmPanel, "Button/Label"));
		// No leaves no quit request and no dialog up; the Yes pass after it requests the quit.
		Act("click OnClickConfirmNo", "wait 0.1");
		Assert.False(Engine.QuitRequested);
		Assert.True(Phm.checkNoSituation());
		Act("click OtherSystemPanelRecordBtnClick Record_5", "click OnClickConfirmYes", "wait 0.1");
		Assert.True(Engine.QuitRequested);
	}

	// ---- PageState: the back buttons of the pages without a constant of their own ----

	[Fact]
	public void BreedingRoleListBackButtonReturnsToTheDuckListWithItsDucks()
	{
		ToFarm();
		FeedFirstDuck();
		// TimeSpan(2, 10, 0) is 2 h 10 min of server time after the feed. The breeding list then
		// holds the fed duck as DuckRecord_0.
		server.ClockOffset = new System.TimeSpan(2, 10, 0);
		Reopen();
		// WalkTutorial is called at each step so any tutorial that opens is tapped through before
		// the next click.
		WalkTutorial();
		Act("click BasePanelTopInletBtnClick", "wait 0.3", "click OtherStockPanelRecordBtnClick Record_3", "wait 0.3");
		WalkTutorial();
		Act("click IncubateSelectDuckPanelDuckSeletedBtnClick DuckRecord_0", "wait 0.3");
		Assert.Equal(PageState.PAGE_INCUBATE, Phm.pageState);
		WalkTutorial();
		Act("click OtherPanelRecordBackBtnClick", "wait 0.3");
		Assert.Equal(PageState.PAGE_INCUBATE_SELECT_DUCK, Phm.pageState);
		// Back from breeding rebuilds the duck list with the same single row, which can be chosen
		// again.
		Assert.Equal(new[] { "DuckRecord_0" }, Children(M.IncubateSelectDuckPanel.transform.Find("Scroll View/Grid")));
		Act("click IncubateSelectDuckPanelDuckSeletedBtnClick DuckRecord_0", "wait 0.3");
		Assert.Equal(PageState.PAGE_INCUBATE, Phm.pageState);
	}

	// ---- the rules the menus rest on ----

	[Fact]
	public void PagerClampsThePageAndTheLastPageHoldsTheRest()
	{
		// Arguments: 12 records, 5 per page, page 2. That gives 3 pages, page 2 starts at record 5
		// and holds 5, and both Prev and Next work.
		var d = PageUtility.pageRecordHandle(12, 5, 2);
		Assert.Equal(new[] { 3, 2, 5, 5, 1, 1 }, new[] { d["TotalPageCount"], d["CurrentPage"], d["CurrPageRecordStartWith"], d["RecordCountOnThisPage"], d["CanGoPrev"], d["CanGoNext"] });
		// Page 9 clamps to the last page 3, which starts at 10 and holds the remaining 2, with no
		// Next.
		d = PageUtility.pageRecordHandle(12, 5, 9);
		Assert.Equal(new[] { 3, 10, 2, 1, 0 }, new[] { d["CurrentPage"], d["CurrPageRecordStartWith"], d["RecordCountOnThisPage"], d["CanGoPrev"], d["CanGoNext"] });
		// Page 0 clamps to page 1, which starts at 0 with no Prev.
		d = PageUtility.pageRecordHandle(12, 5, 0);
		Assert.Equal(new[] { 1, 0, 5, 0, 1 }, new[] { d["CurrentPage"], d["CurrPageRecordStartWith"], d["RecordCountOnThisPage"], d["CanGoPrev"], d["CanGoNext"] });
		// With 10 records the last page is full (5) and there is no Next.
		d = PageUtility.pageRecordHandle(10, 5, 2);
		Assert.Equal(new[] { 2, 5, 1, 0 }, new[] { d["TotalPageCount"], d["RecordCountOnThisPage"], d["CanGoPrev"], d["CanGoNext"] });
	}

	[Fact]
	public void ItemShopStopsExtraPlacesAtTheHoldMaximumBeforeItLooksAtMoney()
	{
		ToFarm();
		// A player with 14 extra places and $1000, as the tmp file the server takes it from says.
		DataMaster.PlayerData.changeItemSlot(0, 14);
		DataMaster.PlayerData.changeMoney(-4000);
		M.SaveTmpData();
		Reopen();
		Assert.Equal(19, DataMaster.PlayerData.getHoldLimit());
		Act("click BasePanelTopInletBtnClick", "wait 0.3", "click OtherStockPanelRecordBtnClick Record_1", "wait 0.3");

		Act("click BuyItemPanelRecordBtnClick RecordSprite_0", "click OnClickConfirmYes", "wait 0.1", "click OnClickAlert");
		// One more place at $1000: the limit goes to 20 and money to 0.
		Assert.Equal(20, DataMaster.PlayerData.getHoldLimit());
		Assert.Equal(0, Money);
		Act("click BuyItemPanelRecordBtnClick RecordSprite_0");
		// With no money left, the place row still gets the hold-limit alert, so the limit is
		// checked before money.
		Assert.Equal("養鴨數量已達上限", AlertText());
		Act("click OnClickAlert", "click BuyItemPanelRecordBtnClick RecordSprite_1");
		Assert.Equal("金錢不足，無法購買", AlertText());
		// The $300 item fails on money before any confirm dialog opens.
		Assert.False(Phm.showConfirmPanel);
		Assert.Equal(15, DataMaster.PlayerData.getItemSlot(0));
		Assert.Equal(1, DataMaster.PlayerData.getItemSlot(1));
	}

	[Fact]
	public void EachLeaderboardKeepsItsOwnYourRankAndTop100Lists()
	{
		ToFarm();
		// Each board tag gets two your-rank rows (Amy 4th, Bob 5th) and one top-100 row (Zed).
		// Values are prefixed with the tag so each board shows which block it read. The row whose
		// first field is 1 is drawn red.
		System.Func<string, string> board = tag => "[" + tag + "][r100][r100]0;4;Amy;" + tag + "9[/r100]|[r100]1;5;Bob;" + tag + "8[/r100][/r100]"
			+ "[s100][s100]0;1;Zed;" + tag + "99[/s100][/s100][/" + tag + "]";
		// The rank block is handed to the login handler directly, without the server.
		M.req_interface.handle_component_login("[rank]" + board("money") + board("sell") + board("collect") + "[/rank]");

		Act("click BasePanelTopRecordBtnClick", "wait 0.3", "click OtherRecordPanelRecordBtnClick Record_3", "wait 0.1");
		Assert.Equal("出賣排名", Text(M.RankPanel, "TitleLabel"));
		// The sell board shows only the sell values, Bob's row in red.
		Assert.Equal("[000000]第4名[-]\n[ff0000]第5名[-]\n", Raw(M.RankPanel, "Scroll View/Grid/NumLabel"));
		Assert.Equal("[000000]Amy[-]\n[ff0000]Bob[-]\n", Raw(M.RankPanel, "Scroll View/Grid/NameLabel"));
		Assert.Equal("[000000]sell9[-]\n[ff0000]sell8[-]\n", Raw(M.RankPanel, "Scroll View/Grid/RecordLabel"));
		Act("click RankRecordPanelTop100BtnClick", "wait 0.1");
		// The top-100 list shows Zed's row; Text drops the colour codes here.
		Assert.Equal("Zed\n", Text(M.RankPanel, "Scroll View/Grid/NameLabel"));
		Assert.Equal("sell99\n", Text(M.RankPanel, "Scroll View/Grid/RecordLabel"));

		Act("click RankRecordPanelCloseBtnClick", "wait 0.3", "click OtherRecordPanelRecordBtnClick Record_4", "wait 0.1");
		// The collect board shows its own values in both lists, not the sell board's.
		Assert.Equal("[000000]collect9[-]\n[ff0000]collect8[-]\n", Raw(M.RankPanel, "Scroll View/Grid/RecordLabel"));
		Act("click RankRecordPanelTop100BtnClick", "wait 0.1");
		Assert.Equal("collect99\n", Text(M.RankPanel, "Scroll View/Grid/RecordLabel"));
		Assert.Contains("收藏量", Text(M.RankPanel, "HeaderLabel"));
	}
}
