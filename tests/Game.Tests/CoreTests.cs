// The core classes the scenes rest on, used as the game uses them: the login reply parser and the
// server request with its error states.
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
	[Fact]
	public void AFullLoginReplyFillsThePlayerDucksEggsSalesRanksPoolsAndFoods()
	{
		RegisterToFarm("Bob");
		// Ducks, an egg bred with another player's duck and a sale, made on the server as its players would.
		string none = ";" + Convert.ToBase64String(Encoding.UTF8.GetBytes("none")) + ";";
		string me = ";1.0.0;x;" + DataMaster.ID + ";" + DataMaster.KEY + none;
		// Cat registers with a raw action; rg[0] and rg[1] then stand in Cat's actions where Bob's
		// ID and KEY stand in his.
		string[] rg = SplitUtility.GetStringListFrom(Loopback.Ask(server.BaseUrl + "register.php", "register;Cat"), "rg");
		string catDuck = duckUuids(ask("draw;1.0.0;x;" + rg[0] + ";" + rg[1] + none + "3"))[0];
		ask("draw" + me + "3");
		string[] ducks = duckUuids(ask("draw" + me + "3"));
		// A day on the server's clock lets the ducks grow before breeding, and shows up below as
		// the client's time difference of about 24 hours.
		server.ClockOffset = TimeSpan.FromDays(1);
		ask("incubate_create" + me + ducks[0] + ";" + rg[0] + ";" + catDuck);
		string price = SplitUtility.GetStringListFrom(ask("sell" + me + ducks[1]), "sell")[1];

		// A new run on Bob's save folder, so the login reads everything the raw actions left on
		// the server.
		Start();
		Do("wait 0.5", "tap");
		RunUntil(() => Engine.CurrentScene == 2 && Phm.pageState == 1);
		var gfc = Flow<MainPageUseMainFlow>();
		Assert.Equal("Bob", DataMaster.PlayerData.getName());
		Assert.Equal(8, DataMaster.PlayerData.getTransferCode().Length);
		Assert.Equal(1, DataMaster.PlayerData.getItemSlot(1));
		Assert.Equal(new[] { ducks[0] }, Enumerable.Range(0, gfc.class_duck.getDuckListLength()).Select(i => gfc.class_duck.getDuckList(i).getDuckUuid()));
		Assert.Equal(1, gfc.class_egg.getEggListLength());
		Assert.Equal("Cat", gfc.class_egg.getEggList(0).getParentPlayer());
		Assert.Equal(1, gfc.class_srl.getRecordListLength());
		Assert.Equal(price, gfc.class_srl.getRecordList(0).getSoldPrice());
		Assert.Equal(6, gfc.class_rrs.getRankListLength());
		var money = gfc.class_rrs.getRankList(0);
		Assert.Equal(new[] { "Bob", "Cat" }, Enumerable.Range(0, money.getRecordListLength()).Select(i => money.getRecordList(i).getRecordPlayerName()).OrderBy(n => n));
		Assert.Equal(3, gfc.class_drl.getRecordListLength());
		Assert.Equal("C級鴨", gfc.class_drl.getRecordList(2).getDrawTitle());
		Assert.Equal(8, gfc.class_fdl.getRecordListLength());
		Assert.InRange(DataMaster.SYS_TIME_DIFF.TotalHours, 23.9, 24.1);
	}

	[Fact]
	public void ARequestGivesOkForAGoodReplyAndErrorForAnUnreadableOneOrOneWithoutData()
	{
		// All-zero fields still get a well-formed reply, only with a fail status, and the state
		// stays "ok".
		string reply = request(server.BaseUrl + "logincheck.php", "logincheck;0000;0000;1.0.0;0000");
		Assert.Equal("ok", ErrorControlManager.getErrorState());
		Assert.Contains("[status]fail[/status]", reply);
		Assert.EndsWith("]", reply, StringComparison.Ordinal);

		// One body is not encrypted at all; the other decrypts but has no data tag.
		foreach (string body in new[] { "<html>busy</html>", SecurityUtility.encrypt("no data tag") })
		{
			// A good request first puts the state back to "ok", so each "error" comes from that
			// body alone.
			request(server.BaseUrl + "logincheck.php", "logincheck;0000;0000;1.0.0;0000");
			string url;
			using (Loopback.Serve(body, out url)) Assert.Null(request(url, "logincheck"));
			Assert.Equal("error", ErrorControlManager.getErrorState());
		}
	}

	/// <summary>One request as the scenes send it: the action encrypted in a form, run to its end.</summary>
	static string request(string url, string plain)
	{
		var form = new WWWForm();
		form.AddField("action", SecurityUtility.encrypt(plain));
		// Left as "unset" if the callback never runs, so a null result means the helper answered
		// null.
		string result = "unset";
		var e = LoadWWWUtility.loadWWWwithForm(url, form, v => result = v);
		// Steps the coroutine to its end on this thread.
		while (e.MoveNext()) { }
		return result;
	}

	string ask(string plain) { return Loopback.Ask(server.BaseUrl + "login.php", plain); }

	static string[] duckUuids(string reply)
	{
		// Splits the ducks tag into records and takes field 0 of each record's duck tag.
		return SplitUtility.SplitStringByDefaultSymbol(SplitUtility.GetStringFrom(reply, "ducks"))
			.Select(r => SplitUtility.GetStringListFrom(r, "duck")[0]).ToArray();
	}
}

/// <summary>Loopback helpers for the login and core tests.</summary>
static class Loopback
{
	public static int FreePort()
	{
		var t = new TcpListener(IPAddress.Loopback, 0);
		t.Start();
		int p = ((IPEndPoint)t.LocalEndpoint).Port;
		t.Stop();
		return p;
	}

	/// <summary>A server on 127.0.0.1 that answers every request with the same body.</summary>
	public static IDisposable Serve(string body, out string url)
	{
		url = "http://127.0.0.1:" + FreePort() + "/";
		var l = new HttpListener();
		l.Prefixes.Add(url);
		l.Start();
		byte[] b = Encoding.ASCII.GetBytes(body);
		// A background thread, ended when the returned listener is disposed and GetContext throws.
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					var c = l.GetContext();
					c.Response.OutputStream.Write(b, 0, b.Length);
					c.Response.Close();
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
		return l;
	}

	/// <summary>The decrypted reply of the server stand-in to a plain action.</summary>
	public static string Ask(string url, string plain)
	{
		// No proxy, so the request goes straight to 127.0.0.1.
		using (var wc = new WebClient { Proxy = null })
		{
			byte[] r = wc.UploadValues(url, new NameValueCollection { { "action", SecurityUtility.encrypt(plain) } });
			return SecurityUtility.decrypt(Encoding.ASCII.GetString(r));
		}
	}
}
