// The farm scene's egg jobs and the egg item checks. The egg is one the server keeps for the
// player, as after breeding with another player.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FarmEggTests : FarmTest
{
	Transform Egg(string path) { return M.EggPanel.transform.Find(path); }
	string EggLabel(string path) { return Egg(path).GetComponent<UILabel>().text; }
	/// <summary>
	/// This is the egg's rocking-tween duration, so a lower value means faster rocking. The first
	/// test expects 0.9–1.0 for a fresh egg and 0.6–0.7 with two of its three minutes left.
	/// </summary>
	float Shake { get { return Egg("TableSprite/EggContainer").GetComponent<TweenRotation>().duration; } }
	/// <summary>
	/// This is slot k's state label, which reads "已使用" once that item was used on the egg and ""
	/// before.
	/// </summary>
	string SlotState(int k) { return EggLabel("BottomPanel/ItemBoardPanel/ItemBoard/EggItemSlot_" + k + "/StateLabel"); }

	/// <summary>A player with a duck and an egg laid the given minutes ago; the egg items as given.</summary>
	void FarmWithEgg(double minutesAgo, string care = "0;0;-1", int sun = 1, int cloth = 1, int nestA = 0, int nestB = 0)
	{
		// NewFarm runs first, because AddServerEgg needs the player already on the server.
		NewFarm();
		AddServerEgg(minutesAgo, care);
		// The last four counts stock the egg panel's Item_0 to Item_3.
		// AnEggItemNeedsStockAndTheAnswerYes checks item 5 after declining Item_0.
		ReopenWithItems(0, 1, 1, 0, 0, sun, cloth, nestA, nestB);
	}

	void OpenEgg()
	{
		Do("click EggPanelRequestBtnClick EggBoard/Grid/Egg_0");
		// Opening goes through a load panel, so the call waits up to the limit of 5 for page 19
		// with that panel gone.
		RunUntil(() => Phm.pageState == 19 && !Phm.showLoadPanel, 5);
		Do("wait 0.1");
	}

	string UseEggItem(int k)
	{
		// A drag onto the egg only asks, so the caller must still answer the confirm panel. The
		// asked text is returned so the tests can check which item was named.
		Do("drag Item_" + k + " EggPanel/TableSprite/EggContainer/Grid");
		Assert.True(Phm.showConfirmPanel);
		return Phm.ConfirmPanel.transform.Find("Button/Label").GetComponent<UILabel>().text;
	}

	[Fact]
	public void OpeningAnEggShowsItsPartnerCountdownAndRotatingTips()
	{
		FarmWithEgg(0);
		OpenEgg();
		Assert.Equal("與Amy生下的蛋", EggLabel("BottomPanel/BottomBgSprite/Label"));
		// An egg laid just now shows a countdown a little under three minutes. The seconds are
		// left open to allow for time spent getting here.
		Assert.Matches("^預計孵蛋時間: 02:5[0-9]$", EggLabel("TopPanel/TopBgSprite/TimeLabel"));
		Assert.Equal(Text("main_page_egg_panel_tips_text_0"), EggLabel("TopPanel/TopBgSprite/TipsLabel"));
		Assert.InRange(Shake, 0.9f, 1.0f);
		// Three seconds move the tips from text 0 to text 1.
		Do("wait 3");
		Assert.Equal(Text("main_page_egg_panel_tips_text_1"), EggLabel("TopPanel/TopBgSprite/TipsLabel"));
		// The last tip stays.
		Do("wait 24");
		Assert.Equal(Text("main_page_egg_panel_tips_text_6"), EggLabel("TopPanel/TopBgSprite/TipsLabel"));

		Do("click BasePanelTopMainFarmBtnClick");
		Assert.Equal(1, Phm.pageState);
		// Leaving the egg must remove its countdown, or a stale timer would keep writing the tips
		// label.
		Assert.Null(Egg("TopPanel/TopBgSprite/TipsLabel").GetComponent<TimeCountDownUtility>());

		// One minute later the countdown has one minute less.
		server.ClockOffset = TimeSpan.FromMinutes(1);
		Reopen();
		OpenEgg();
		Assert.Matches("^預計孵蛋時間: 01:5[0-9]$", EggLabel("TopPanel/TopBgSprite/TimeLabel"));
		// The egg rocks faster as hatching nears: 2 of 3 minutes left.
		Assert.InRange(Shake, 0.6f, 0.7f);
	}

	[Fact]
	public void SunlightClothAndANestAreUsedOnTheEggAndKept()
	{
		FarmWithEgg(0, nestA: 1, nestB: 1);
		OpenEgg();
		Assert.Contains("您是否要使用\n[ff0000]陽光燈[-]?", UseEggItem(0));
		Do("click OnClickConfirmYes");
		Assert.True(Egg("TableSprite/LightTexturePanel/LightTexture").gameObject.activeSelf);
		Assert.Equal(1, M.EggPanel.GetComponent<UIPlaySound>().playCount);
		UseEggItem(1);
		Do("click OnClickConfirmYes");
		// With both nests in stock, using one of them makes the other's confirm text name it.
		Assert.Contains("金巢", UseEggItem(2));                    // one nest shuts out the other
		Do("click OnClickConfirmYes", "wait 0.1");
		Assert.NotNull(Egg("TableSprite/NestTexturePanel/NestTexture").GetComponent<UITexture>().mainTexture);
		Assert.Equal(Enumerable.Repeat("已使用", 4), Enumerable.Range(0, 4).Select(SlotState));
		// A used item's slot refuses a second drag.
		Assert.Contains("cannot be picked up", Do("drag Item_3 EggPanel/TableSprite/EggContainer/Grid"));

		Do("click BasePanelTopMainFarmBtnClick");
		Reopen();
		var egg = ServerList("Eggs")[0];
		Assert.True((bool)Get(egg, "Sun") && (bool)Get(egg, "Cloth"));
		Assert.Equal("7", Get(egg, "Nest"));
		OpenEgg();
		Assert.Equal(Enumerable.Repeat("已使用", 4), Enumerable.Range(0, 4).Select(SlotState));
		// Only the unused nest keeps a count of 1, and the used items show 0.
		Assert.Equal(new[] { "0", "0", "0", "1" }, Enumerable.Range(0, 4).Select(k => EggLabel("BottomPanel/ItemBoardPanel/ItemBoard/EggItemSlot_" + k + "/QuanLabel")));
	}

	[Fact]
	public void AnEggItemNeedsStockAndTheAnswerYes()
	{
		FarmWithEgg(0);
		OpenEgg();
		var nest = Egg("BottomPanel/ItemBoardPanel/ItemBoard/EggItemSlot_2/Item_2");
		// A half-transparent slot marks an item with no stock, and dragging it is refused.
		Assert.Equal(0.5f, nest.GetComponent<UITexture>().color.a);
		Assert.Contains("cannot be picked up", Do("drag Item_2 EggPanel/TableSprite/EggContainer/Grid"));
		UseEggItem(0);
		Do("click OnClickConfirmNo");
		Assert.False(Phm.showConfirmPanel);
		Assert.Equal("", SlotState(0));
		// Answering no leaves both the stock and the egg's sunlight flag untouched.
		Assert.Equal(1, DataMaster.PlayerData.getItemSlot(5));
		Assert.False(M.class_egg.getEggList(0).getBoolUsedItemSunLight());
	}

	[Fact]
	public void RubbingTheEggAfterTheClothWipesItCleanerAndIsKept()
	{
		FarmWithEgg(0);
		OpenEgg();
		var dirt = Egg("TableSprite/EggContainer/DirtyPlane").GetComponent<UITexture>();
		Do("click CleanEgg");
		// Rubbing before the cloth has no effect, so the egg's clean alpha stays at 255.
		Assert.Equal(255, M.class_egg.getEggList(0).getCleanAlpha());
		UseEggItem(1);
		Do("click OnClickConfirmYes", "click CleanEgg", "click CleanEgg", "click SaveAlpha");
		// After the cloth, two rubs and SaveAlpha bring the dirt layer from 255 down to 245.
		Assert.Equal(245, (int)System.Math.Round(dirt.color.a * 255));

		Do("click BasePanelTopMainFarmBtnClick");
		Reopen();
		// The saved alpha reaches the server and comes back into the dirt layer on the next open.
		Assert.Equal(245, (int)Get(ServerList("Eggs")[0], "Alpha"));
		OpenEgg();
		Assert.Equal(245, (int)System.Math.Round(dirt.color.a * 255));
	}

	[Fact]
	public void ADueEggHatchesIntoANewDuckOnTheFarm()
	{
		// An egg laid 3.2 minutes ago is past its roughly three-minute countdown, so tapping it
		// hatches it instead of opening its panel.
		FarmWithEgg(3.2);
		Do("click EggPanelRequestBtnClick EggBoard/Grid/Egg_0");
		RunUntil(() => M.GotDuckPanel.activeSelf, 5);
		Assert.Equal(19, Phm.pageState);
		Assert.Matches("^恭喜！鴨蛋孵出了一隻[1-5]星鴨仔$", M.GotDuckPanel.transform.Find("CurPageLabel").GetComponent<UILabel>().text);
		Do("wait 1.1", "click GotDuckPanelBackBtnClick");
		Assert.Equal(1, Phm.pageState);
		Assert.NotNull(Duck(1));
		// Egg_0's button is disabled once the egg has hatched.
		Assert.False(M.MainPanel.transform.Find("EggBoard/Grid/Egg_0").GetComponent<UIButton>().enabled);
		// The server drops the egg record, so the next Reopen finds two ducks and no egg.
		Assert.Empty(ServerList("Eggs"));

		Reopen();
		Assert.Equal(2, M.class_duck.getDuckListLength());
		Assert.Equal(0, M.class_egg.getEggListLength());
	}
}
