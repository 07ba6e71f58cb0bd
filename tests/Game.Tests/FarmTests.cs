// The farm scene's core jobs run from the start command against the server stand-in, and the
// rules they rest on. The egg jobs are in FarmEggTests.cs.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>A new player's farm, restarts, and the server's records of the player.</summary>
public abstract class FarmTest : GameTest
{
	protected void WaitForFarm()
	{
		// RunUntil polls, up to its limit of 60, for all three conditions together: scene 2, page
		// 1 and no load panel. Checking only the scene could return while the login is still
		// loading.
		RunUntil(() => Engine.CurrentScene == 2 && Phm.pageState == 1 && !Phm.showLoadPanel, 60);
		Do("wait 0.1");
	}

	/// <summary>
	/// This reads a label under the main panel by its child path. A missing child makes the Find or
	/// GetComponent call throw.
	/// </summary>
	protected string MainLabel(string path) { return M.MainPanel.transform.Find(path).GetComponent<UILabel>().text; }
	protected int Money { get { return DataMaster.PlayerData.getMoney(); } }
	// (Find on scene placeholders makes missing children, so the ducks are looked up by name.)
	protected Transform Duck(int i) { return M.DuckPanel.transform.Cast<Transform>().FirstOrDefault(t => t.name == "Duck_" + i); }
	protected string Talk(int i) { return Duck(i).Find("TalkSprite/TalkLabel").GetComponent<UILabel>().text; }
	protected string Skin(int i) { return Duck(i).GetComponent<SkeletonAnimation>().skeleton.skin; }
	/// <summary>
	/// Droppings are children of the duck panel named Shit_, so this counts the droppings shown on
	/// the farm and not those held in data.
	/// </summary>
	protected int Droppings { get { return M.DuckPanel.transform.Cast<Transform>().Count(t => t.name.StartsWith("Shit_")); } }
	/// <summary>
	/// This looks a key up in the game's language table, so expected texts follow whatever language
	/// table is loaded.
	/// </summary>
	protected static string Text(string key) { return LanguageSetting.getString(key); }

	// ---- the server stand-in's records, set up as the server would hold them ----

	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
	/// <summary>
	/// These read and write a field by name across public and non-public instance fields. A
	/// misspelled name makes GetField return null, and the call then throws.
	/// </summary>
	protected static object Get(object o, string field) { return o.GetType().GetField(field, All).GetValue(o); }
	protected static void Set(object o, string field, object value) { o.GetType().GetField(field, All).SetValue(o, value); }

	protected object ServerPlayer()
	{
		return ((IList)Get(Get(server, "store"), "Players")).Cast<object>().Single(p => (string)Get(p, "Id") == DataMaster.ID);
	}
	protected IList ServerList(string name) { return (IList)Get(ServerPlayer(), name); }
	protected object ServerDuck(int i) { return ServerList("Ducks")[i]; }
	protected string ServerNow(double minutes = 0) { return (DateTime.Now + server.ClockOffset).AddMinutes(minutes).ToString("yyyy-MM-dd HH:mm:ss"); }

	void add(string type, string list, string record)
	{
		// This finds the server's non-public nested record type by name and calls its static
		// parse, so each record string must split on ';' into the fields that parse expects.
		var parse = typeof(GameServer).GetNestedType(type, BindingFlags.NonPublic).GetMethod("parse");
		ServerList(list).Add(parse.Invoke(null, new object[] { record.Split(';') }));
	}

	/// <summary>A duck the server keeps for the player: its type, age, how much 特級飼料 it ate
	/// (plain and with the weight pill), care "vaccine;pill;anti-grown;hormone" and troubles
	/// "sick;dirty;starve;old;ordinary".</summary>
	protected void AddServerDuck(string type, double ageHours, int fed = 0, int fedOnPill = 0, string care = "0;0;0;0", string troubles = "0;0;0;0;0")
	{
		// The food counts are indexed by food. fed goes to index 7 and fedOnPill to index 15, as
		// the summary above describes.
		var food = new int[16];
		food[7] = fed;
		food[15] = fedOnPill;
		// Using the list count as the id suffix keeps each added duck's id distinct. The create
		// date is the clock minus the age: ageHours 5 gives ServerNow(-300).
		add("DuckRec", "Ducks", string.Join(";", "ud_test." + ServerList("Ducks").Count, type, ServerNow(-ageHours * 60), "0;0", care, "0",
			string.Join(";", food), troubles, "0000-00-00 00:00:00"));
	}

	/// <summary>An egg the server keeps for the player (as after breeding with Amy), laid the given minutes ago.</summary>
	protected void AddServerEgg(double minutesAgo, string care = "0;0;-1")
	{
		add("EggRec", "Eggs", "ue_test.1;2;00002;" + ServerNow(-minutesAgo) + ";" + care + ";00002;00003;Amy;255");
	}

	/// <summary>Item counts the server keeps; the phone's save file goes (as after a reinstall), so its
	/// old counts do not overwrite them at the next login, and the app starts again.</summary>
	protected void ReopenWithItems(params int[] items)
	{
		// The counts go straight onto the stored player, and the save file is deleted so the next
		// login takes them from the server.
		Set(ServerPlayer(), "Items", items);
		File.Delete(Path.Combine(data, "tmp"));
		Reopen();
	}
}

public class FarmTests : FarmTest
{
	// ---- the jobs ----

	[Fact]
	public void OpeningTheFarmShowsMoneyOwnerBoardsDucksAndDroppings()
	{
		NewFarm();
		AddServerEgg(0);
		server.ClockOffset = TimeSpan.FromHours(4.1);
		Reopen();

		// A new player starts with 5000.
		Assert.Equal("5000", MainLabel("MoneyQuanLabel"));
		Assert.Equal("Bob的鴨場", MainLabel("OwnerNameLabel"));
		for (int i = 0; i < 8; i++)
			Assert.NotNull(M.MainPanel.transform.Find("FoodBoard/FoodSlot_" + i + "/Food_" + i).GetComponent<UITexture>().mainTexture);
		// Slot 1 shows its count and slot 3 shows an empty label, as the tests read slots without
		// stock.
		Assert.Equal("1", MainLabel("ItemBoard/ItemSlot_1/Label"));
		Assert.Equal("", MainLabel("ItemBoard/ItemSlot_3/Label"));
		var eggs = M.MainPanel.transform.Find("EggBoard/Grid");
		Assert.True(eggs.Find("Egg_0").GetComponent<UIButton>().enabled);
		// With one egg kept, only the first egg button is enabled.
		Assert.False(eggs.Find("Egg_1").GetComponent<UIButton>().enabled);
		Assert.NotNull(Duck(0));
		// The second assertion here depends on the five records loaded from the game's info text,
		// as the trailing comment notes.
		Assert.Equal(2, Droppings);                                   // 4.1 h, a dropping per duck every 2 h
		Assert.Equal(5, DataMaster.PlayerData.getInfoListLength());   // txt/info

		Reopen();                                                     // the droppings come back from tmp
		Assert.Equal(2, Droppings);
	}

	[Fact]
	public void AwardMessagesFloatUpOnceAndTheDailyOneComesTheNextDay()
	{
		NewFarm();
		// The first login's award shows once. The next Reopen leaves the label empty and the award
		// list empty.
		Assert.Equal("新手登入獎勵 $500", MainLabel("MoneyChangeLabel"));
		Reopen();
		Assert.Equal("", MainLabel("MoneyChangeLabel"));
		Assert.Empty(DataMaster.AwardsData);

		server.ClockOffset = TimeSpan.FromDays(1);
		Reopen();
		Assert.Equal("每日登入獎勵 $100", MainLabel("MoneyChangeLabel"));
		// One day later the daily award adds 100: 5000 + 100 = 5100.
		Assert.Equal("5100", MainLabel("MoneyQuanLabel"));
	}

	[Fact]
	public void ResumingAfterAPauseLogsInAgainWithTheServersTime()
	{
		NewFarm();
		server.ClockOffset = TimeSpan.FromHours(4.1);
		// Pause and resume send the app back through scene 1, the login, before it returns to the
		// farm. WaitForFarm is needed before any check.
		Do("pause", "resume");
		Assert.Equal(1, Engine.CurrentScene);
		WaitForFarm();
		Assert.Equal(2, Droppings);
		Assert.NotNull(Duck(0));
	}

	[Fact]
	public void TheTopBarFarmButtonReturnsToTheFarm()
	{
		NewFarm();
		Do("click BasePanelTopOtherBtnClick", "wait 0.5");
		// The other top-bar page sets page 2 and hides the main panel.
		Assert.Equal(2, Phm.pageState);
		Assert.False(M.MainPanel.activeSelf);
		Do("click BasePanelTopMainFarmBtnClick", "wait 0.5");
		Assert.Equal(1, Phm.pageState);
		Assert.True(M.MainPanel.activeSelf && M.DuckPanel.activeSelf);
	}

	[Fact]
	public void ADucklingWandersGrowsUpStarvesUnfedAndChattersWithVoices()
	{
		NewFarm();
		Set(ServerDuck(0), "DuckId", "00025");                  // grows in 2 h, the duck table's first row in 1 h
		Reopen();
		var duck = M.class_duck.getDuckList(0);
		// Scale follows growth here: 0.7 as a duckling, 0.8 at half the grow time and 1 once
		// grown.
		Assert.Equal(0.7f, Duck(0).localScale.x, 3);
		Assert.Equal("Duck00001", Skin(0));
		Assert.Contains("What_does_the_duck_say_Hungry_0", Duck(0).GetComponent<MainPageUseDuckAI>().TalkDialogtext);
		var start = Duck(0).localPosition;
		// Wandering starts at an unknown moment, so the test waits up to 120 for any move.
		RunUntil(() => Duck(0).localPosition != start, 120);

		var age = M.mpucp.getNowSubtractCreateDate(0);
		var voice = Duck(0).GetComponent<UIPlaySound>();
		Do("wait 40");
		// The duck's age advances with play time. Forty seconds of waiting add 40 seconds, checked
		// to one decimal place.
		Assert.Equal(40, (M.mpucp.getNowSubtractCreateDate(0) - age).TotalSeconds, 1);
		Assert.True(voice.playCount > 0);
		// The bubble's text is matched back to its key so the voice clip can be checked against
		// that key's sound.
		var said = Duck(0).GetComponent<MainPageUseDuckAI>().TalkDialogtext.First(k => Text(k) == Talk(0));
		Assert.Same(DataMaster.DuckAudioData.getBackSound(said), voice.audioClip);
		Assert.NotNull(DataMaster.DuckAudioData.getBackSound("What_does_the_duck_say_Normal_0"));

		var grow = duck.getBasic().getDuckExpectGrowTimeInTimeSpan();
		// Half the duck's grow time puts it midway in size.
		server.ClockOffset = TimeSpan.FromTicks(grow.Ticks / 2);
		Reopen();
		Assert.Equal(0.8f, Duck(0).localScale.x, 3);

		// Five minutes past the grow time, the duck is grown but was never fed.
		server.ClockOffset = grow + TimeSpan.FromMinutes(5);
		Reopen();
		Assert.Equal(1f, Duck(0).localScale.x, 3);
		Assert.Equal("Duck00004", Skin(0));
		Assert.Contains("What_does_the_duck_say_Starve_0", Duck(0).GetComponent<MainPageUseDuckAI>().TalkDialogtext);
		Reopen();
		// A second Reopen shows that the starving state was saved to the server and not only
		// shown.
		Assert.True((bool)Get(ServerDuck(0), "Starve"));
		Assert.Equal("Duck00004", Skin(0));
	}

	[Fact]
	public void ADraggedDuckStaysWhereItIsPutDownAndWalksOnFromTheFarmsSide()
	{
		NewFarm();
		Do("wait 0.1");
		Assert.NotEqual(Vector3.zero, Duck(0).localPosition);
		Do("drag Duck_0 DuckPanel");
		Assert.Equal(Vector3.zero, Duck(0).localPosition);

		// Put down past the wander area's side (x ±250), where the drag area (x ±290) lets a finger leave it.
		var ai = Duck(0).GetComponent<MainPageUseDuckAI>();
		Duck(0).localPosition = new Vector3(270, 0, 0);
		// OnDrag and OffDrag are called directly so the drop can land outside the wander area,
		// where the duck must walk back in.
		ai.OnDrag();
		ai.OffDrag();
		RunUntil(() => Duck(0).localPosition.x < 200, 120);
	}

	[Fact]
	public void FeedingADuckCostsTheFoodsPriceAndIsKeptAfterARestart()
	{
		NewFarm();
		// Clearing both habits lets the duck take any food, so Food_0 cannot be refused.
		Set(ServerDuck(0), "HabitA", false);
		Set(ServerDuck(0), "HabitB", false);
		Reopen();
		Do("drag Food_0 Duck_0/grid", "wait 1");
		Assert.Equal("穀物\n\n$10\n\n平價糧食，鴨鴨最愛", M.AskFoodPanel.transform.Find("FadeUsePanel/ResLabel").GetComponent<UILabel>().text);
		Do("click DuckAskFeedConfirmBtnClick");
		Assert.False(M.AskFoodPanel.activeSelf);
		// Food_0 costs 10, so 5000 becomes 4990.
		Assert.Equal("4990", MainLabel("MoneyQuanLabel"));
		Assert.Contains(Talk(0), new[] { Text("What_does_the_duck_say_Food0_0"), Text("What_does_the_duck_say_Food0_1") });

		Reopen();
		Assert.Equal(4990, Money);
		// The feeding reaches the server as one more of food 0.
		Assert.Equal(1, ((int[])Get(ServerDuck(0), "Food"))[0]);
		Assert.Equal(1, M.class_duck.getDuckList(0).getDuckFoodList(0));
	}

	[Fact]
	public void CareItemsWorkOnceEachAndAntiGrownShutsOutHormone()
	{
		NewFarm();
		// The counts used here are two of item 1 and one each of items 3 and 4.
		ReopenWithItems(0, 2, 0, 1, 1, 0, 0, 0, 0);
		Do("drag Item_1 Duck_0/grid");
		Assert.Equal(Text("What_does_the_duck_say_item1_0"), Talk(0));
		Assert.Equal("1", MainLabel("ItemBoard/ItemSlot_1/Label"));
		Do("drag Item_1 Duck_0/grid");
		// A second vaccine is refused and its count stays at 1, so a refused item costs nothing.
		Assert.Equal(Text("main_page_ask_use_item_panel_check_duplicate_true_vaccine"), Talk(0));
		Assert.Equal("1", MainLabel("ItemBoard/ItemSlot_1/Label"));
		Do("drag Item_3 Duck_0/grid");
		Assert.Equal(Text("What_does_the_duck_say_item3_0"), Talk(0));
		Do("drag Item_4 Duck_0/grid");
		// Anti-grown blocks hormone, and hormone's count stays at 1.
		Assert.Equal("打左抗衰老\n唔打得激素啦", Talk(0));
		Assert.Equal("1", MainLabel("ItemBoard/ItemSlot_4/Label"));

		Reopen();
		var duck = M.class_duck.getDuckList(0);
		Assert.True(duck.getBoolUsedItemVaccine() && duck.getBoolUsedItemAntiGrown() && !duck.getBoolUsedItemHormone());
		// Item 3 ran out, so its label is empty rather than "0".
		Assert.Equal(new[] { "1", "", "1" }, new[] { 1, 3, 4 }.Select(n => MainLabel("ItemBoard/ItemSlot_" + n + "/Label")));
	}

	[Fact]
	public void TheHoldTipNamesTheHeldFoodOrItem()
	{
		NewFarm();
		Do("click HoldingObjTips Food_3");
		Assert.Equal("菜葉", MainLabel("HoldingObjNameLabel"));
		Assert.Equal("$40", MainLabel("HoldingObjNameLabel/HoldingObjDescLabel"));
		Do("click HoldingObjTips Item_1");
		Assert.Equal("流感針", MainLabel("HoldingObjNameLabel"));
		Assert.Equal("預防鴨仔生病", MainLabel("HoldingObjNameLabel/HoldingObjDescLabel"));
		// A click with no target clears the hold tip.
		Do("click HoldingObjTips");
		Assert.Equal("", MainLabel("HoldingObjNameLabel"));
	}

	[Fact]
	public void TappingADroppingCleansItForGood()
	{
		NewFarm();
		server.ClockOffset = TimeSpan.FromHours(4.1);
		Reopen();
		Assert.Equal(2, Droppings);
		Do("click CleanShit Shit_0");
		// Cleaning removes one of the two droppings, and the Reopen shows the removal was saved.
		Assert.Equal(1, Droppings);
		Reopen();
		Assert.Equal(1, Droppings);
	}

	[Fact]
	public void SellingADuckToTheUfoPaysItsQuotedPriceOnce()
	{
		NewFarm();
		int rare = int.Parse(M.class_duck.getDuckList(0).getBasic().getDuckRare());
		// For example, rare 1 gives 200 × 2 = 400, and rare 3 gives 200 × 3 = 600. Ceiling rounds
		// up any fraction.
		int price = (int)Math.Ceiling(200 * (1.5 + 0.5 * rare));    // a duckling: 普通鴨's look and 200 g
		Do("drag Duck_0 MainPanel/SellBoard/Grid", "wait 1");
		Assert.Equal("普通鴨\n200g\n$" + price, M.SellPanel.transform.Find("FadeUsePanel/ResLabel").GetComponent<UILabel>().text);

		// The short wait catches page 21, the UFO scene, before the alert appears.
		Do("click DuckAskSellConfirmBtnClick", "wait 0.02");
		Assert.Equal(21, Phm.pageState);
		RunUntil(() => Phm.showAlertPanel, 5);
		Assert.Equal("Duck_Help", M.mpuanims.UFOObj.GetComponent<UIPlaySound>().audioClip.name);
		var words = Phm.AlertPanel.transform.Find("Button/Label").GetComponent<UILabel>().text;
		Assert.Contains(Enumerable.Range(0, 10), i => words.Contains("普通鴨:\n" + Text("Sell_Duck_LastWord_" + i)));
		// The server removes the duck and records one sale before the alert is answered.
		Assert.Empty(ServerList("Ducks"));
		Assert.Single(ServerList("Sales"));

		Do("click OnClickAlert");
		Assert.Equal(1, Phm.pageState);
		// The money label shows 5000 plus the quoted price, and the Reopen confirms it was saved.
		Assert.Equal((5000 + price).ToString(), MainLabel("MoneyQuanLabel"));
		Assert.Null(Duck(0));
		Reopen();
		Assert.Equal(5000 + price, Money);
		Assert.Equal(0, M.class_duck.getDuckListLength());
		Assert.Equal(1, M.class_srl.getRecordListLength());
	}

	[Fact]
	public void SellingOneOfTenDucksLeavesTheOthersRenamedInOrder()
	{
		NewFarm();
		// With Duck_0 from NewFarm, the farm holds ten ducks.
		for (int i = 0; i < 9; i++) AddServerDuck("00020", 0.5);
		Reopen();
		Do("drag Duck_3 MainPanel/SellBoard/Grid", "wait 1", "click DuckAskSellConfirmBtnClick");
		RunUntil(() => Phm.showAlertPanel, 10);
		// The nine left are Duck_0 to Duck_8 again, each on its own record (a gap would throw every step).
		Do("click OnClickAlert", "wait 3");
		Assert.Equal(9, M.class_duck.getDuckListLength());
		// Each remaining duck's DuckNum equals its index, so no gap is left where Duck_3 was.
		Assert.Equal(Enumerable.Range(0, 9), Enumerable.Range(0, 9).Select(i => Duck(i).GetComponent<MainPageUseDuckAI>().DuckNum));
		Assert.Null(Duck(9));
	}

	// ---- the rules ----

	[Fact]
	public void ASkinShowsTheWorstTroubleOrTheGrownDucksOwnLook()
	{
		NewFarm();                                              // Duck_0: a duckling
		AddServerDuck("00043", 5, fed: 1);                      // grown (3 h)
		AddServerDuck("00043", 5);                              // grown, never fed: starves
		AddServerDuck("00043", 5, fed: 1, troubles: "1;1;0;1;0");
		AddServerDuck("00043", 5, fed: 1, troubles: "0;1;1;1;0");
		AddServerDuck("00043", 5, fed: 1, troubles: "0;1;1;0;1");
		AddServerDuck("00043", 5, fed: 1, troubles: "0;0;0;0;1");
		AddServerDuck("00043", 80, fed: 1);                     // 72 h after growing up: old
		Reopen();
		// The expected skins, by index, are: duckling 00001; grown and fed, the duck's own 00043;
		// starving 00004; sick with other troubles 00005; old with dirty and starving 00072;
		// dirty, starving and ordinary 00006; ordinary alone 00001; old 00072.
		Assert.Equal(new[] { "00001", "00043", "00004", "00005", "00072", "00006", "00001", "00072" },
			Enumerable.Range(0, 8).Select(i => Skin(i).Substring(4)));
		// The ordinary-only duck is shown with one star.
		Assert.Equal(1, M.class_duck.getDuckList(6).decideDisplayWhatInfo().getCurStar());
	}

	[Fact]
	public void DroppingsMakeGrownDucksSickOrOnlyDirtyWhenVaccinated()
	{
		NewFarm();
		server.ClockOffset = TimeSpan.FromHours(24);            // the droppings reach their maximum
		AddServerDuck("00043", 5, fed: 1);
		AddServerDuck("00043", 5, fed: 1, care: "1;0;0;0");
		AddServerDuck("00043", 80, fed: 1, care: "1;0;0;0");
		Reopen();
		// Four ducks after 24 hours still give 10 droppings, which shows the maximum.
		Assert.Equal(10, Droppings);
		// The unvaccinated grown duck gets 00005, while the vaccinated ones get 00006 and, for the
		// old duck, 00072.
		Assert.Equal(new[] { "00005", "00006", "00072" }, Enumerable.Range(1, 3).Select(i => Skin(i).Substring(4)));
	}

	[Fact]
	public void DroppingsComePerDuckForEachFullGapUpToTheMaximum()
	{
		NewFarm();
		AddServerDuck("00043", 0);
		// With two ducks, 3 hours give 2. At 4.5 hours the count is still 2. At 40 hours it
		// reaches the maximum of 10.
		foreach (var (hours, count) in new[] { (3.0, 2), (4.5, 2), (40.0, 10) })
		{
			server.ClockOffset = TimeSpan.FromHours(hours);
			Reopen();
			Assert.Equal(count, Droppings);
		}
	}

	[Fact]
	public void FeedingNeedsAHungryDuckEnoughMoneyAndAFoodAPickyDuckLikes()
	{
		NewFarm();
		Set(ServerDuck(0), "HabitA", true);
		Set(ServerDuck(0), "HabitB", false);
		Reopen();
		var basic = M.class_duck.getDuckList(0).getBasic();
		// The habit food numbers start at 1, and the food indices start at 0.
		int liked = int.Parse(basic.getDuckHabitFoodA()) - 1;
		// This picks the first food that matches neither habit, so the duck, picky on A, refuses
		// it.
		int other = Enumerable.Range(0, 8).First(f => f + 1 != int.Parse(basic.getDuckHabitFoodA()) && f + 1 != int.Parse(basic.getDuckHabitFoodB()));
		int likedCost = int.Parse(M.class_fdl.getRecordList(liked).getFoodCost()), otherCost = int.Parse(M.class_fdl.getRecordList(other).getFoodCost());
		Func<int, string> feed = f => { Do("drag Food_" + f + " Duck_0/grid", "wait 1", "click DuckAskFeedConfirmBtnClick"); return Talk(0); };

		Assert.Contains(feed(other), new[] { Text("What_does_the_duck_dont_eat_0"), Text("What_does_the_duck_dont_eat_1") });
		Assert.Equal((5000 - otherCost).ToString(), MainLabel("MoneyQuanLabel"));   // the refused food is paid for
		// The refused food does not count as a feeding.
		Assert.Equal(0, M.class_duck.getDuckList(0).getCurrFeedCount());
		feed(liked);
		Assert.Equal(1, M.class_duck.getDuckList(0).getDuckFoodList(liked));
		// After one liked feeding the duck is no longer hungry, and this refusal costs nothing:
		// the money is down only by the two foods.
		Assert.Equal(Text("main_page_ask_food_panel_not_hungry_text"), feed(liked));
		Assert.Equal(5000 - otherCost - likedCost, Money);

		Reopen();
		Assert.Equal(5000 - otherCost - likedCost, Money);
		server.ClockOffset = TimeSpan.FromHours(3.1);            // hungry again after the feeding gap
		// With money one short of the liked food, feeding is refused and the money stays as it
		// was.
		Set(ServerPlayer(), "Money", likedCost - 1);
		Reopen();
		Assert.Equal(Text("main_page_ask_food_panel_not_enough_money_text"), feed(liked));
		Assert.Equal(likedCost - 1, Money);
	}

	[Fact]
	public void TheSellPriceFollowsWeightAndStarsOrAFixedPriceForTroubles()
	{
		NewFarm();
		AddServerDuck("00043", 5, fed: 1);                      // 530 g + 70 g, 3 stars
		AddServerDuck("00043", 5, fed: 1, fedOnPill: 1);        // + 70 g twice over
		AddServerDuck("00043", 5, fed: 1, troubles: "1;0;0;0;0");
		AddServerDuck("00043", 5, fed: 1, troubles: "0;0;0;1;0");
		Reopen();
		// Each duck is quoted by dragging it to the sell board. The last line of the quote is
		// kept, and finish closes the panel without selling.
		var quotes = Enumerable.Range(1, 4).Select(i =>
		{
			Do("drag Duck_" + i + " MainPanel/SellBoard/Grid", "wait 1");
			var quote = M.SellPanel.transform.Find("FadeUsePanel/ResLabel").GetComponent<UILabel>().text.Split('\n').Last();
			Do("click MainPageUseSellShow.finish");
			return quote;
		}).ToArray();
		// Weight and stars set the first two prices. A duck with a trouble gets a fixed price of
		// its own.
		Assert.Equal(new[] { "$1800", "$2220", "$50", "$100" }, quotes);
		// All five ducks remain, which shows that quoting never sells.
		Assert.Equal(5, M.DuckPanel.transform.Cast<Transform>().Count(t => t.name.StartsWith("Duck_")));
	}
}
