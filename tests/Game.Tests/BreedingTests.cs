// Breeding: two players, one after the other on one server stand-in, each with its own save folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BreedingTests : FarmPlayerTest
{
	GameObject DuckList { get { return M.IncubateSelectDuckPanel; } }

	/// <summary>Amy (in `data`) and Ben (returned) each with a fed duckling; then the server's clock
	/// moves past their grow time (at most 2 h), which also drops one dropping each.</summary>
	string TwoGrownPlayers(out string amyId)
	{
		amyId = NewPlayerWithFedDuckling("Amy");
		string amy = data;
		data = newDataDir();
		Start();
		NewPlayerWithFedDuckling("Ben");
		string ben = data;
		data = amy;
		server.ClockOffset = new TimeSpan(2, 10, 0);
		return ben;
	}

	/// <summary>Shop row 3 opens the duck list (its first visit shows the breeding guide).</summary>
	void OpenDuckList()
	{
		Do("click BasePanelTopInletBtnClick", "click OtherStockPanelRecordBtnClick Record_3", "wait 0.3");
		Assert.Equal(20, Phm.pageState);
	}

	/// <summary>From the start of the app to the role menu with duck 0.</summary>
	void ToRoleMenu(bool qrCode)
	{
		Reopen(qrCode);
		WalkTutorial();
		OpenDuckList();
		WalkTutorial();
		Assert.Equal("可選擇", status(0));
		Do("click IncubateSelectDuckPanelDuckSeletedBtnClick DuckRecord_0", "wait 0.3");
		Assert.Equal(18, Phm.pageState);
		WalkTutorial();
	}

	string status(int row)
	{
		return Text(DuckList, "Scroll View/Grid/DuckRecord_" + row + "/StatusLabel");
	}

	/// <summary>The receiver was told to let the sender close: the got-egg popup, then the egg on the board.</summary>
	void ReceiverGetsEggWith(string partner)
	{
		Assert.Equal(1, Phm.pageState);
		Assert.StartsWith("成功[s]交配[/s]生蛋！", AlertText());
		Do("click OnClickAlert", "wait 1.1");
		Assert.True(M.GotEggPanel.activeSelf);
		Assert.Equal("與" + partner + "生下的", Text(M.GotEggPanel, "CurPageLabel"));
		Do("click GoEggPanelBackBtnClick", "wait 0.3");
		Assert.False(M.GotEggPanel.activeSelf);
		Assert.True(eggOnBoard());
	}

	/// <summary>The sender back on its code page with the same duck closes it: incubate_reply spawns its egg.</summary>
	void SenderGetsEggWith(string partner, bool qrCode)
	{
		ToRoleMenu(qrCode);
		Do("click OtherIncubatePanelRecordBtnClick Record_0", "click QrCodeGenPanelCloseBtnClick", "click OnClickConfirmYes", "wait 1.1");
		Assert.Equal(1, Phm.pageState);
		Assert.True(M.GotEggPanel.activeSelf);
		Assert.Equal("與" + partner + "生下的", Text(M.GotEggPanel, "CurPageLabel"));
		Do("click GoEggPanelBackBtnClick", "wait 0.3");
		Assert.True(eggOnBoard());
	}

	bool eggOnBoard()
	{
		return M.class_egg.getEggListLength() == 1 && M.MainPanel.transform.Find("EggBoard/Grid/Egg_0").GetComponent<UIButton>().enabled;
	}

	[Fact]
	public void TwoPlayersBreedThroughTheSendersQrCodeAndBothGetAnEgg()
	{
		string amyId, ben = TwoGrownPlayers(out amyId);
		string amy = data, qr = Path.Combine(amy, "qr.png");

		ToRoleMenu(true);
		Do("click OtherIncubatePanelRecordBtnClick Record_2");
		Assert.Equal(20, Phm.pageState);
		Do("click IncubateSelectDuckPanelDuckSeletedBtnClick DuckRecord_0", "click OtherIncubatePanelRecordBtnClick Record_0");
		Assert.Equal(17, Phm.pageState);
		Do("snap QrCodeGenPanel/QrCodeTexture " + qr);
		// Closed before anyone scanned: no egg, back to the roles.
		Do("click QrCodeGenPanelCloseBtnClick");
		Assert.True(Phm.showConfirmPanel);
		Do("click OnClickConfirmYes", "wait 0.3");
		Assert.Equal(18, Phm.pageState);
		Assert.Equal(0, M.class_egg.getEggListLength());

		data = ben;
		ToRoleMenu(true);
		Do("camera " + qr, "click OtherIncubatePanelRecordBtnClick Record_1", "wait 0.5");
		ReceiverGetsEggWith("Amy");

		data = amy;
		SenderGetsEggWith("Ben", true);
		// A duck lays once.
		WalkTutorial();
		OpenDuckList();
		Assert.Equal("已生蛋", status(0));
		Do("click IncubateSelectDuckPanelDuckSeletedBtnClick DuckRecord_0");
		Assert.Equal("好遺憾...呢度嘅鴨一生只可以生一次蛋", AlertText());
	}

	[Fact]
	public void TwoPlayersBreedWithTheSendersIdAndPasswordAndBothGetAnEgg()
	{
		string amyId, ben = TwoGrownPlayers(out amyId);
		string amy = data;

		ToRoleMenu(false);
		Do("click OtherIncubatePanelRecordBtnClick Record_0");
		Assert.Equal(23, Phm.pageState);
		Assert.Equal(amyId, Text(M.IncubateSendPanel, "IdBgSprite/Label"));
		string password = Text(M.IncubateSendPanel, "PwBgSprite/Label");
		// Closed before anyone typed them in: no egg, back to the roles.
		Do("click QrCodeGenPanelCloseBtnClick");
		Assert.StartsWith("您確定要離開? 如另一位玩家正輸入資料", Text(Phm.ConfirmPanel, "Button/Label"));
		Do("click OnClickConfirmYes", "wait 0.3");
		Assert.Equal(18, Phm.pageState);

		data = ben;
		ToRoleMenu(false);
		Do("click OtherIncubatePanelRecordBtnClick Record_1");
		Assert.Equal(24, Phm.pageState);
		string[][] refused = {
			new[] { DataMaster.ID, password, "不能與自己生蛋" },
			new[] { amyId, "", "輸入資料錯誤" },
			new[] { amyId, password + "x", "輸入資料錯誤" },
		};
		foreach (string[] r in refused)
		{
			Do("type IncubateReceivePanel/IdBgSprite/Label " + r[0], "type IncubateReceivePanel/PwBgSprite/Label " + r[1], "click IncubateReceiveConfirmBtnClick", "wait 0.3");
			Assert.Equal(r[2], AlertText());
			Do("click OnClickAlert");
			Assert.Equal(24, Phm.pageState);
		}
		Do("type IncubateReceivePanel/IdBgSprite/Label " + amyId, "type IncubateReceivePanel/PwBgSprite/Label " + password, "click IncubateReceiveConfirmBtnClick", "wait 0.3");
		ReceiverGetsEggWith("Amy");

		data = amy;
		SenderGetsEggWith("Ben", false);
	}

	[Fact]
	public void TheDuckListRefusesAnEmptyFarmADucklingAProblemDuckAndAFullFarm()
	{
		// Left the first tutorial before its duck was bought.
		RegisterToFarm();
		Reopen();
		OpenDuckList();
		Assert.Equal("您的鴨場一隻鴨都沒有喔!", AlertText());
		Do("click OnClickAlert");
		WalkTutorial();

		Do("click BasePanelTopMainFarmBtnClick");
		DrawDuck();
		OpenDuckList();
		Assert.Equal("未成年", status(0));
		Do("click IncubateSelectDuckPanelDuckSeletedBtnClick DuckRecord_0");
		Assert.Equal("佢仲未長大, 生唔到", AlertText());

		// A day later: grown, never fed, droppings all around.
		server.ClockOffset = TimeSpan.FromDays(1);
		Reopen();
		WalkTutorial();
		OpenDuckList();
		Assert.Equal("無能為力", status(0));
		Do("click IncubateSelectDuckPanelDuckSeletedBtnClick DuckRecord_0");
		Assert.Equal("呢隻鴨宜家無能為力啦~揀過第二隻啦", AlertText());

		Do("click OnClickAlert", "click BasePanelTopMainFarmBtnClick");
		for (int i = 0; i < 4; i++) DrawDuck();
		Assert.Equal(DataMaster.PlayerData.getHoldLimit(), DataMaster.PlayerData.getCurrHoldCount());
		OpenDuckList();
		Do("click IncubateSelectDuckPanelDuckSeletedBtnClick DuckRecord_4");
		Assert.StartsWith("您已經沒有位置了!", AlertText());
		Assert.Equal(20, Phm.pageState);
	}

	[Fact]
	public void ACameraPictureWithoutTheGamesCodeNeverBreeds()
	{
		NewPlayerWithFedDuckling("Ben");
		server.ClockOffset = new TimeSpan(2, 10, 0);
		ToRoleMenu(true);
		string blank = Path.Combine(data, "blank.png"), foreign = Path.Combine(data, "foreign.png");
		File.WriteAllBytes(blank, new Texture2D(200, 200).EncodeToPNG());
		File.WriteAllBytes(foreign, qrPicture("http://example.com/duck"));

		Do("camera " + blank, "click OtherIncubatePanelRecordBtnClick Record_1", "wait 1");
		Assert.Equal(16, Phm.pageState);
		Assert.True(Phm.checkNoSituation());

		Do("camera " + foreign, "wait 0.5");
		Assert.Equal("無效的QR CODE", AlertText());
		// Answered: the camera scans again.
		Do("click OnClickAlert", "wait 0.5");
		Assert.Equal("無效的QR CODE", AlertText());
		Do("click OnClickAlert", "click QrCodeScanPanelCloseBtnClick");
		Assert.Equal(18, Phm.pageState);
		Assert.Equal(0, M.class_egg.getEggListLength());
	}

	static byte[] qrPicture(string text)
	{
		ZXing.Common.BitMatrix m = new ZXing.QrCode.QRCodeWriter().encode(text, ZXing.BarcodeFormat.QR_CODE, 200, 200);
		Texture2D tex = new Texture2D(m.Width, m.Height);
		Color32[] pixels = new Color32[m.Width * m.Height];
		for (int y = 0; y < m.Height; y++)
			for (int x = 0; x < m.Width; x++)
				pixels[y * m.Width + x] = m[x, y] ? new Color32(0, 0, 0, 255) : new Color32(255, 255, 255, 255);
		tex.SetPixels32(pixels);
		tex.Apply();
		return tex.EncodeToPNG();
	}
}
