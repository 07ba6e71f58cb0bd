// Duck detail and the tutorials, through the host's farm scene and the server stand-in.
using System;
using UnityEngine;
using Xunit;

/// <summary>Steps of a player on the farm, shared by the detail, tutorial and breeding tests.</summary>
public abstract class FarmPlayerTest : GameTest
{
	protected MainPageUseTutorialShow Tutorial { get { return Flow<MainPageUseTutorialShow>(); } }

	/// <summary>Shop, buy a duckling from the C pool, close the popup, back to the farm.</summary>
	protected void DrawDuck()
	{
		int before = M.class_duck.getDuckListLength();
		Do("click BasePanelTopInletBtnClick", "click OtherStockPanelRecordBtnClick Record_0", "click DrawPanelRecordBtnClick RecordSprite_2",
			"wait 1.1", "click GotDuckPanelBackBtnClick", "click BasePanelTopMainFarmBtnClick", "wait 0.5");
		Assert.Equal(before + 1, M.class_duck.getDuckListLength());
	}

	/// <summary>A new player who left the first tutorial early, bought one duckling and fed it; returns the ID.</summary>
	protected string NewPlayerWithFedDuckling(string name)
	{
		RegisterToFarm(name);
		Reopen();
		DrawDuck();
		FeedFirstDuck();
		return DataMaster.ID;
	}
}

public class DetailTutorialTests : FarmPlayerTest
{
	[Fact]
	public void TappingADuckShowsItsAgeWeightEggHabitAndHungerAndBackClosesIt()
	{
		RegisterToFarm();
		Reopen();
		DrawDuck();
		Duck duck = M.class_duck.getDuckList(0);
		GameObject panel = M.DuckDataPanel;
		string habit = duck.getBoolHabitA() && duck.getBoolHabitB() ? "超級偏食" : duck.getBoolHabitA() || duck.getBoolHabitB() ? "唔係咩都食" : "咩都食";

		Do("click OnClick Duck_0", "wait 0.5");
		Assert.True(panel.activeSelf);
		Assert.Equal("【成長時間】\n【現時體重】\n【生蛋】\n【飲食】", Text(panel, "FadeUsePanel/TitleLabel"));
		string[] values = Text(panel, "FadeUsePanel/ResLabel").Split('\n');
		Assert.StartsWith("0天0小時", values[0]);
		Assert.Equal(new[] { "200g", "未生蛋", habit }, new[] { values[1], values[2], values[3] });
		Assert.Contains(Text(panel, "FadeUsePanel/FeedMessageLabel"), new[] { "好肚餓", "好餓呀，同朕上菜", "食得飯未呀?" });
		Assert.Equal("係時候餵肥佢啦", Text(panel, "FadeUsePanel/TipsLabel"));
		Do("click DuckGrowingDetailPanelBackBtnClick");
		Assert.False(panel.activeSelf);
		Assert.False(M.BlockPanel.activeSelf);

		// Just fed: heavier, full, and the next tip is the vaccine.
		int food = FeedFirstDuck();
		Do("click OnClick Duck_0", "wait 0.5");
		int weight = 200 + int.Parse(M.class_fdl.getRecordList(food).getFoodAddWeight());
		Assert.Equal(weight + "g", Text(panel, "FadeUsePanel/ResLabel").Split('\n')[1]);
		Assert.Contains(Text(panel, "FadeUsePanel/FeedMessageLabel"), new[] { "飽到一個點", "好飽呀", "頂胃呀頂你" });
		Assert.Equal("打左流感針未呀? 未打快D打啦", Text(panel, "FadeUsePanel/TipsLabel"));
	}

	[Fact]
	public void ANewPlayersTutorialPointsThroughTheMaskHoleRunsToItsEndAndNotAgain()
	{
		RegisterToFarm();
		Assert.True(Tutorial.targetPanel.activeSelf);
		Assert.Equal(0, Tutorial.tutorial_set);
		while (Tutorial.count < 7)
		{
			Do("click TutorialPanelNextBgBtnClick", "wait 0.3");
		}
		// Step 7 points at the shop button: the mask leaves a hole there, and only a tap on it goes on.
		Assert.Equal(new[] { 302, 12, 180, 84 }, maskHole());
		Do("wait 1", "click TutorialPanelNextBgBtnClick", "wait 0.3");
		Assert.Equal(7, Tutorial.count);
		Do("click TutorialPanelNextFrontBtnClick", "wait 0.3");
		Assert.Equal(8, Tutorial.count);

		WalkTutorial();
		Assert.True(DataMaster.PlayerData.getBoolPassedTutorial());
		Assert.Equal(1, M.class_duck.getDuckListLength());
		Assert.Equal(5000, DataMaster.PlayerData.getMoney());
		Assert.False(M.DuckDataPanel.activeSelf);

		Reopen();
		Assert.False(Tutorial.targetPanel.activeSelf);
	}

	[Fact]
	public void TheDroppingsTutorialShowsWhileDroppingsLieAroundUntilItWasSeenThreeTimes()
	{
		RegisterToFarm();
		Reopen();
		DrawDuck();
		for (int seen = 0; seen <= 3; seen++)
		{
			// A dropping every 2 hours per duck.
			server.ClockOffset += new TimeSpan(2, 10, 0);
			Reopen();
			Assert.True(M.class_shit.getRecordListLength() > 0);
			Assert.Equal(seen < 3, Tutorial.targetPanel.activeSelf);
			if (seen < 3)
			{
				Assert.Equal("清理便便", Text(Tutorial.targetPanel, "Button/Background/TitleLabel"));
				WalkTutorial();
				Assert.Equal(seen + 1, DataMaster.PlayerData.getTutorialShit());
				// Cleaning saves the farm, and the counter with it.
				Do("click CleanShit Shit_0");
			}
		}
	}

	/// <summary>The hole the four mask strips leave open: left, top, width, height in screen pixels.</summary>
	int[] maskHole()
	{
		Transform mask = Tutorial.tmc.transform;
		UITexture top = mask.Find("MaskTop").GetComponent<UITexture>(), left = mask.Find("MaskLeft").GetComponent<UITexture>();
		UITexture right = mask.Find("MaskRight").GetComponent<UITexture>();
		Assert.True(top.gameObject.activeSelf && left.gameObject.activeSelf && right.gameObject.activeSelf && mask.Find("MaskBottom").gameObject.activeSelf);
		return new[] { left.width, top.height, 966 - left.width - right.width, left.height };
	}
}
