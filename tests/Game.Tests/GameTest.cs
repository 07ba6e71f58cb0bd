// Runs the game as the host program joins it: the server stand-in on a free loopback port, the host's
// scene builders, and the host's typed commands. The engine is one per process, so tests run one by one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	public static readonly string Root = findRoot();
	protected readonly GameServer server;
	protected string data;
	readonly List<string> dirs = new List<string>();
	readonly TextWriter console = Console.Out;
	StringWriter output = new StringWriter();

	protected GameTest()
	{
		server = GameServer.Start(0, Path.Combine(Root, "content"));
		data = newDataDir();
		Console.SetOut(output);
		Start();
	}

	/// <summary>A new run of the app on the same phone (save folder): statics start over, as in a new process.</summary>
	protected void Start()
	{
		Engine.Reset();
		Debug.output = null;
		Master.URL = Master.SERVURL = Master.DLCURL = Master.DLC_VERSION = null;
		Master.sfm = null;
		Master.QrCodeUsed = true;
		DataMaster.ID = DataMaster.KEY = null;
		DataMaster.LoginServerDataFromLoginPage = null;
		Application.persistentDataPath = data;
		Scenes.Register(server.BaseUrl);
		Engine.LoadFirstScene();
		Engine.Step();
	}

	/// <summary>A new temporary folder (another phone's save folder, a content copy), removed after the test.</summary>
	protected string newDataDir()
	{
		string d = Path.Combine(Path.GetTempPath(), "duck-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(d);
		dirs.Add(d);
		return d;
	}

	/// <summary>Runs host commands; returns what the host printed for them.</summary>
	protected string Do(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (var l in lines) Program.run(l);
		return output.ToString();
	}

	protected string Screen() { return Do("screen"); }
	protected MainPageUseMainFlow M { get { return Flow<MainPageUseMainFlow>(); } }
	protected PageHandleMaster Phm { get { var go = GameObject.Find("PageHandleMaster"); return go == null ? null : go.GetComponent<PageHandleMaster>(); } }
	protected static T Flow<T>() where T : Component { return GameObject.Find("GameFlowControl").GetComponent<T>(); }

	/// <summary>Runs frames until the condition holds, at most the given game seconds.</summary>
	protected static void RunUntil(Func<bool> done, float seconds = 30)
	{
		for (float t = 0; t < seconds && !done(); t += Engine.FrameStep) Engine.Step();
		Assert.True(done(), "condition not reached in " + seconds + " game seconds");
	}

	/// <summary>From the start: skip the logo, let the login scene check the server and the content.</summary>
	protected void ToLoginScene()
	{
		Do("wait 0.5", "tap");
		RunUntil(() => Engine.CurrentScene == 1 && (Phm.pageState == 5 || Phm.pageState == 1 || Phm.showErrorPanel || Phm.showAlertPanel), 60);
	}

	/// <summary>A new player: terms, register with a name, then the farm.</summary>
	protected void RegisterToFarm(string name = "Bob")
	{
		ToLoginScene();
		Do("click AcceptButtonOnClick", "type InputPanel/Input/Label " + name, "click InputPanelButtonConfirmClick");
		RunUntil(() => Phm.showAlertPanel);
		Do("click OnClickAlert");
		RunUntil(() => Engine.CurrentScene == 2 && Phm.pageState == 1);
	}

	/// <summary>Taps through the open tutorial at a player's pace: the got-duck popup takes taps only
	/// once its 1 s opening tween is over (tapped through faster, tutorial 0 leaves it open).</summary>
	protected void WalkTutorial()
	{
		var tut = Flow<MainPageUseTutorialShow>();
		var farm = Flow<MainPageUseMainFlow>();
		for (int i = 0; i < 400 && tut.targetPanel.activeSelf; i++)
		{
			Do("click TutorialPanelNextFrontBtnClick", "click TutorialPanelNextBgBtnClick", farm.GotDuckPanel.activeSelf ? "wait 1" : "wait 0.3");
		}
		Assert.False(tut.targetPanel.activeSelf);
	}

	/// <summary>A new player on the farm after tutorial 0, with the duck its draw gave.</summary>
	protected void NewFarm(string name = "Bob")
	{
		RegisterToFarm(name);
		WalkTutorial();
		Assert.Equal(1, Flow<MainPageUseMainFlow>().class_duck.getDuckListLength());
	}

	/// <summary>Feeds duck 0 a food it eats (a picky duck its habit food); returns the food's index.</summary>
	protected int FeedFirstDuck()
	{
		Duck duck = Flow<MainPageUseMainFlow>().class_duck.getDuckList(0);
		int food = duck.getBoolHabitA() || duck.getBoolHabitB() ? int.Parse(duck.getBasic().getDuckHabitFoodA()) - 1 : 0;
		Do("drag Food_" + food + " Duck_0/grid", "wait 1", "click DuckAskFeedConfirmBtnClick", "wait 0.5");
		Assert.Equal(1, duck.getCurrFeedCount());
		return food;
	}

	/// <summary>The app starts again on the phone in `data`: logo, then login straight to the farm.</summary>
	protected void Reopen(bool qrCode = true)
	{
		Start();
		Master.QrCodeUsed = qrCode;
		Do("wait 0.5", "tap");
		RunUntil(() => Engine.CurrentScene == 2 && Phm != null && Phm.pageState == 1 && !Phm.showLoadPanel, 60);
		Do("wait 0.5");
	}

	/// <summary>The text of the alert that is up.</summary>
	protected string AlertText()
	{
		Assert.True(Phm.showAlertPanel, "no alert");
		return Text(Phm.AlertPanel, "Button/Label");
	}

	/// <summary>A label's text without its NGUI colour codes.</summary>
	protected static string Text(GameObject panel, string path)
	{
		return Regex.Replace(panel.transform.Find(path).GetComponent<UILabel>().text, @"\[[0-9a-fA-F]{6}\]|\[-\]", "");
	}

	static string findRoot()
	{
		var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
		while (d != null && !(Directory.Exists(Path.Combine(d.FullName, "content")) && Directory.Exists(Path.Combine(d.FullName, "src")))) d = d.Parent;
		return d.FullName;
	}

	public virtual void Dispose()
	{
		Console.SetOut(console);
		// A script that threw is a fault even when the job looked done (Unity logs it and goes on).
		var errors = Engine.Errors.ToArray();
		Engine.Reset();
		server.Stop();
		foreach (var d in dirs) try { Directory.Delete(d, true); } catch (IOException) { }
		Assert.Empty(errors);
	}
}
