// The login scene's jobs (server check, content download, terms, register, account transfer, login)
// run from the start command against the server stand-in, and the content sync rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
	readonly List<GameServer> servers = new List<GameServer>();

	[Fact]
	public void ANewPlayerGetsTheTermsPageAndAKnownOneIsLoggedIn()
	{
		// On the first start the save folder is empty, so logincheck answers "fail". The scene
		// then stops on the terms page (pageState 5) with no load panel up.
		ToLoginScene();
		Assert.Equal("fail", Flow<LoginUseMainFlow>().LoginCheckStatus);
		Assert.Equal(5, Phm.pageState);
		Assert.False(Phm.showLoadPanel);
		// The short wait lets the registration finish so the account is in `data` before the
		// restart.
		Do("click AcceptButtonOnClick", "type InputPanel/Input/Label Bob", "click InputPanelButtonConfirmClick", "wait 0.1");

		// Start keeps `data`, so this second run finds the saved account. The status is sampled
		// only while scene 1 is current, which keeps the last value seen before the farm loads.
		// `terms` records whether the terms page showed on any frame.
		Start();
		Do("wait 0.5", "tap");
		string status = null;
		bool terms = false;
		RunUntil(() =>
		{
			if (Engine.CurrentScene == 1) { status = Flow<LoginUseMainFlow>().LoginCheckStatus; terms |= Phm.pageState == 5; }
			return Engine.CurrentScene == 2;
		});
		Assert.Equal("pass", status);
		Assert.False(terms);
	}

	[Fact]
	public void AMissingOrFailingServerShowsTheErrorPanelWhoseButtonQuits()
	{
		server.Stop();
		Do("wait 0.5", "tap");
		RunUntil(() => Phm != null && Phm.showErrorPanel);
		Assert.Contains("error: 無法連結伺服器", Do("wait 0.1"));
		Assert.Equal(0, Phm.pageState);
		Do("click OnClickError");
		Assert.True(Engine.QuitRequested);

		string url;
		// This loopback answers with a body wrapped in the error tag, so the panel shows the
		// server's own message instead of the connection one.
		using (Loopback.Serve(SecurityUtility.encrypt("[error]error;伺服器維修中[/error]"), out url))
		{
			Start();
			// Start clears the Master URLs and registers the default server, so the app is pointed
			// at the loopback after it.
			Master.SERVURL = Master.URL = url;
			Do("wait 0.5", "tap");
			RunUntil(() => Phm != null && Phm.showErrorPanel);
			Assert.Contains("error: 伺服器維修中", Do("wait 0.1"));
		}
	}

	[Fact]
	public void NewContentDownloadsWithItsProgressAndCodeAndAnEqualCodeSkipsIt()
	{
		Do("wait 0.5", "tap");
		var dlc = Flow<LoginUseCheckDLC>();
		var shown = new List<string>();
		var bar = new List<float>();
		RunUntil(() =>
		{
			// pageState 2 is the update page; every frame spent on it samples both the label and
			// the slider.
			if (Phm != null && Phm.pageState == 2)
			{
				shown.Add(Flow<LoginUseMainFlow>().UpdatePanel.transform.Find("Label").GetComponent<UILabel>().text);
				bar.Add(dlc.ProgressBar.GetComponent<UISlider>().value);
			}
			return Phm != null && Phm.pageState == 5;
		});
		// Only labels ending in "%" are parsed. They must never go down, at least one must fall
		// strictly between 0 and 100, and the completion label must also appear.
		var percent = shown.Where(t => t.EndsWith("%")).Select(t => int.Parse(t.TrimEnd('%'))).ToList();
		Assert.Equal(percent.OrderBy(p => p), percent);
		Assert.Contains(percent, p => p > 0 && p < 100);
		Assert.Contains("完成", shown);
		Assert.Contains(bar, v => v > 0f && v < 1f);
		Assert.False(dlc.ProgressBar.activeSelf);
		AssertSynced(server.BaseUrl);

		// The same code on the next start: no update page, and nothing in the folders is touched.
		string stale = Path.Combine(data, "duck", "stale");
		File.WriteAllText(stale, "x");
		Start();
		Do("wait 0.5", "tap");
		bool update = false;
		RunUntil(() => { update |= Phm != null && Phm.pageState == 2; return Phm != null && Phm.pageState == 5; });
		Assert.False(update);
		Assert.True(File.Exists(stale));
	}

	[Fact]
	public void OffWifiTheDownloadAsksFirstNoClosesTheDialogAndYesDownloads()
	{
		// "wifi off" makes the download ask before it starts; the host prints the confirm text.
		Do("wifi off", "wait 0.5", "tap");
		RunUntil(() => Phm != null && Phm.showConfirmPanel);
		Assert.Contains("confirm: 檢測到您當前WIFI還未打開或連接，是否繼續下載？", Do("wait 0.1"));
		Do("click OnClickConfirmNo", "wait 2");
		Assert.False(Phm.showConfirmPanel);
		Assert.Equal(2, Phm.pageState);
		// No txt/data file means No neither downloaded nor saved anything, while the update page
		// (2) stays.
		Assert.False(File.Exists(Path.Combine(data, "txt", "data")));

		Start();
		Do("wifi off", "wait 0.5", "tap");
		RunUntil(() => Phm != null && Phm.showConfirmPanel);
		Do("click OnClickConfirmYes");
		RunUntil(() => Phm.pageState == 5);
		AssertSynced(server.BaseUrl);
	}

	[Fact]
	public void AcceptingTheTermsOpensTheNamePageAndDecliningQuits()
	{
		ToLoginScene();
		// Declining requests a quit, which ends the run, so the accepting half needs a fresh
		// Start.
		Do("click DeclineButtonOnClick");
		Assert.True(Engine.QuitRequested);

		Start();
		ToLoginScene();
		Assert.Contains("AcceptButton/Label: 同意", Screen());
		Do("click AcceptButtonOnClick", "wait 0.1");
		// pageState 3 is the name page.
		Assert.Equal(3, Phm.pageState);
		Assert.Contains("TitleLabel: 開鴨場", Screen());
	}

	[Fact]
	public void RegisteringANameSavesTheAccountAndTheSuccessAlertsOkLogsIn()
	{
		ToLoginScene();
		Do("click AcceptButtonOnClick", "type InputPanel/Input/Label Bob");
		Assert.Contains("alert: 註冊成功", Do("click InputPanelButtonConfirmClick", "wait 0.1"));
		// Read back from the data file, so both values prove what was written, not what the
		// statics hold.
		string[] saved = SavedAccount();
		Assert.NotEmpty(saved[0]);
		Assert.NotEmpty(saved[1]);

		Do("click OnClickAlert");
		RunUntil(() => Engine.CurrentScene == 2 && Phm.pageState == 1);
		Assert.Equal("Bob", DataMaster.PlayerData.getName());
		// After login the statics match the saved pair.
		Assert.Equal(saved, new[] { DataMaster.ID, DataMaster.KEY });
	}

	[Fact]
	public void AnEmptyNameOrThePlaceholderGetsTheAlertAndNoAccount()
	{
		ToLoginScene();
		Do("click AcceptButtonOnClick");
		// Checked on the phone: nothing is sent (a request would now show the error panel).
		server.Stop();
		Assert.Contains("alert: 您叫無名氏咩？", Do("click InputPanelButtonConfirmClick"));
		// A name of spaces only gets the same alert as an empty one.
		Do("click OnClickAlert", "type InputPanel/Input/Label   ");
		Assert.Contains("alert: 您叫無名氏咩？", Do("click InputPanelButtonConfirmClick", "wait 1"));
		Assert.False(Phm.showErrorPanel);
		Assert.Equal(3, Phm.pageState);
		// An empty saved ID: no account was stored.
		Assert.Equal("", SavedAccount()[0]);
	}

	[Fact]
	public void TheRightTransferCodeTakesTheFarmOverAfterConfirming()
	{
		RegisterToFarm("Bob");
		// The ID and transfer code are taken before NewPhone swaps in an empty save folder, so the
		// transfer is typed as a player would on another phone.
		string id = DataMaster.ID, key = DataMaster.KEY, code = DataMaster.PlayerData.getTransferCode();
		NewPhone();
		ToLoginScene();
		Do("click AcceptButtonOnClick", "click InputPanelButtonTransferClick",
			"type TransferPanel/IdInput/Label " + id, "type TransferPanel/PwInput/Label " + code);
		Assert.Contains("confirm: 您是否確定要進行轉移資料？", Do("click InheritanceSubmitButtonOnClick"));
		Assert.Contains("alert: 資料轉移成功", Do("click OnClickConfirmYes", "wait 0.1"));
		string[] saved = SavedAccount();
		Assert.Equal(id, saved[0]);
		// The transfer keeps the account ID but saves a new key.
		Assert.NotEqual(key, saved[1]);

		Do("click OnClickAlert");
		RunUntil(() => Engine.CurrentScene == 2 && Phm.pageState == 1);
		Assert.Equal("Bob", DataMaster.PlayerData.getName());
	}

	[Fact]
	public void TheTransferPageGoesBackAlertsOnEmptyFieldsAndAWrongCodeShowsTheServersAlert()
	{
		// Registers straight with the server to get an ID (the first field of its rg record)
		// without touching the app.
		string id = SplitUtility.GetStringListFrom(Loopback.Ask(server.BaseUrl + "register.php", "register;Bob"), "rg")[0];
		ToLoginScene();
		Do("click AcceptButtonOnClick", "click InputPanelButtonTransferClick");
		// pageState 4 is the transfer page; its back button returns to the name page (3).
		Assert.Equal(4, Phm.pageState);
		Do("click InheritanceBackButtonOnClick");
		Assert.Equal(3, Phm.pageState);
		Do("click InputPanelButtonTransferClick");
		Assert.Contains("alert: 無俾資料點做轉移呢？", Do("click InheritanceSubmitButtonOnClick"));
		// An ID with a blank code still gets the empty-fields alert.
		Do("click OnClickAlert", "type TransferPanel/IdInput/Label " + id, "type TransferPanel/PwInput/Label  ");
		Assert.Contains("alert: 無俾資料點做轉移呢？", Do("click InheritanceSubmitButtonOnClick"));

		Do("click OnClickAlert", "type TransferPanel/PwInput/Label WRONG234");
		// The submit first opens the confirm dialog; only Yes sends the wrong code, and the
		// server's alert comes back.
		Do("click InheritanceSubmitButtonOnClick");
		Assert.Contains("alert: ID或轉移碼錯誤", Do("click OnClickConfirmYes", "wait 0.1"));
		// A refused transfer stays on the transfer page and saves nothing.
		Assert.Equal(4, Phm.pageState);
		Assert.Equal("", SavedAccount()[0]);
	}

	[Fact]
	public void LoginLoadsThePlayersDataFromTheServerIntoTheFarm()
	{
		RegisterToFarm("Bob");
		int money = DataMaster.PlayerData.getMoney();
		// Moving the server clock one day ahead makes this login a new day. Money then rises by
		// the daily bonus of 100, and the farm shows the bonus text.
		server.ClockOffset = TimeSpan.FromDays(1);
		Start();
		Do("wait 0.5", "tap");
		RunUntil(() => Engine.CurrentScene == 2 && Phm.pageState == 1);
		Assert.Equal("Bob", DataMaster.PlayerData.getName());
		Assert.Equal(money + 100, DataMaster.PlayerData.getMoney());
		// The login page's server data is cleared once the farm has taken it.
		Assert.Null(DataMaster.LoginServerDataFromLoginPage);
		string farm = Screen();
		Assert.Contains("OwnerNameLabel: Bob的鴨場", farm);
		Assert.Contains("每日登入獎勵 $100", farm);
	}

	// ---- the content sync rules ----

	[Fact]
	public void ContentSyncFetchesNewAndChangedFilesAndDeletesRemovedOnes()
	{
		// A private copy of the content, so the test can change what the server lists without
		// touching the shared folder.
		string content = CopyContent();
		string url = Serve(content);
		ToLoginScene();
		AssertSynced(url);

		// Four kinds of change: an edited file (new MD5), a new empty file, a deleted file and a
		// removed folder.
		File.AppendAllText(Path.Combine(content, "txt", "info"), "[info]new[/info]");
		File.WriteAllBytes(Path.Combine(content, "icon_item", "9"), new byte[0]);
		File.Delete(Path.Combine(content, "egg", "00001"));
		Directory.Delete(Path.Combine(content, "nest"), true);
		// A local file the index doesn't list, and a folder outside the content folders that must
		// survive.
		File.WriteAllText(Path.Combine(data, "duck", "stale"), "x");
		Directory.CreateDirectory(Path.Combine(data, "photos"));
		File.WriteAllText(Path.Combine(data, "photos", "keep"), "x");
		// Hash taken before the second sync, to prove txt/info was fetched again.
		string info = md5(File.ReadAllBytes(Path.Combine(data, "txt", "info")));

		Start();
		Master.SERVURL = Master.URL = url;
		ToLoginScene();
		AssertSynced(url);
		Assert.NotEqual(info, md5(File.ReadAllBytes(Path.Combine(data, "txt", "info"))));
		Assert.True(File.Exists(Path.Combine(data, "icon_item", "9")));
		// A folder gone from the index is removed as a whole, while `photos` is left alone.
		Assert.False(Directory.Exists(Path.Combine(data, "nest")));
		Assert.True(File.Exists(Path.Combine(data, "photos", "keep")));
	}

	[Fact]
	public void ContentRecordsWithUnsafeFolderOrFileNamesAreDropped()
	{
		string content = CopyContent();
		// The names hold backslashes and dot-dot parts as plain characters. The download check
		// below confirms version.txt really lists them.
		File.WriteAllText(Path.Combine(content, "txt", "a\\..\\..\\evil"), "x");
		Directory.CreateDirectory(Path.Combine(content, "up\\..\\..\\x"));
		File.WriteAllText(Path.Combine(content, "up\\..\\..\\x", "f"), "x");
		string url = Serve(content);
		Assert.Contains("a\\..\\..\\evil", new WebClient { Proxy = null }.DownloadString(url + "download/version.txt"));
		ToLoginScene();
		// Login still reaches the terms page and saves the content code despite the dropped
		// records.
		Assert.Equal(5, Phm.pageState);
		Assert.Equal(Flow<LoginUseMainFlow>().LoginDlcTmpCode, savedCode());
		// No entry in the save folder has a backslash in its name, so neither record was written.
		Assert.DoesNotContain(Directory.GetFileSystemEntries(data, "*", SearchOption.AllDirectories), p => p.Contains("\\"));
	}

	// ---- helpers ----

	/// <summary>The ID and key the data file holds, read as the game reads them.</summary>
	protected static string[] SavedAccount()
	{
		// The statics are cleared first, so whatever getID leaves came from the file.
		DataMaster.ID = DataMaster.KEY = null;
		LoadExternalDataUtility.getID();
		return new[] { DataMaster.ID, DataMaster.KEY };
	}

	static string savedCode()
	{
		// getID also reads the saved content code, which is cleared first for the same reason.
		Master.DLC_VERSION = null;
		LoadExternalDataUtility.getID();
		return Master.DLC_VERSION;
	}

	/// <summary>The content folders of the save folder hold exactly the files version.txt lists, with
	/// their listed MD5, and the data file holds the code logincheck gave.</summary>
	protected void AssertSynced(string url)
	{
		// Each version.txt record gives folder, name and MD5, keyed as "folder/name".
		string index = new WebClient { Proxy = null }.DownloadString(url + "download/version.txt");
		var listed = SplitUtility.SplitStringByDefaultSymbol(index)
			.Select(r => SplitUtility.GetStringListFrom(r, "file")).ToDictionary(f => f[0] + "/" + f[1], f => f[2]);
		// Only the eight content folders, one level deep, are compared. A missing, extra or
		// changed file fails the sorted comparison.
		var local = new[] { "duck", "egg", "icon_egg", "icon_food", "icon_item", "nest", "sound", "txt" }
			.Where(f => Directory.Exists(Path.Combine(data, f)))
			.SelectMany(f => Directory.GetFiles(Path.Combine(data, f)))
			.ToDictionary(p => Path.GetFileName(Path.GetDirectoryName(p)) + "/" + Path.GetFileName(p), p => md5(File.ReadAllBytes(p)));
		Assert.Equal(listed.OrderBy(p => p.Key), local.OrderBy(p => p.Key));
		// The content code that logincheck handed the login flow must also be what the data file
		// holds.
		Assert.Equal(Flow<LoginUseMainFlow>().LoginDlcTmpCode, savedCode());
	}

	/// <summary>Another phone: a new save folder, and the app starts on it.</summary>
	protected void NewPhone()
	{
		// `data` is replaced before Start, so persistentDataPath points at the new folder. The old
		// one stays in the cleanup list.
		data = newDataDir();
		Start();
	}

	protected string CopyContent()
	{
		string dir = newDataDir();
		foreach (string f in Directory.GetFiles(Path.Combine(Root, "content"), "*", SearchOption.AllDirectories))
		{
			// Keeps each file's path relative to the content root.
			string to = Path.Combine(dir, f.Substring(Path.Combine(Root, "content").Length + 1));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		return dir;
	}

	/// <summary>A server stand-in on the given content; the running app's Master points at it.</summary>
	protected string Serve(string content)
	{
		// Port 0 takes a free loopback port.
		var gs = GameServer.Start(0, content);
		servers.Add(gs);
		Master.SERVURL = Master.URL = gs.BaseUrl;
		return gs.BaseUrl;
	}

	static string md5(byte[] b)
	{
		// Lowercase hex, the form AssertSynced compares against the MD5s in version.txt.
		using (var h = MD5.Create()) return string.Concat(h.ComputeHash(b).Select(x => x.ToString("x2")));
	}

	public override void Dispose()
	{
		// The extra servers stop even when the base Dispose fails on logged engine errors.
		try { base.Dispose(); }
		finally
		{
			foreach (var s in servers) s.Stop();
		}
	}
}
