// The engine host for the game: starts the server stand-in (unless --server names one), registers the
// three scenes, loads scene 0 and runs frames while it reads typed commands, one a line, for the input
// devices (see the README). It prints what is on screen; the game's own code does the rest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	static int Main(string[] args)
	{
		string server = null, content = null, data = "data";
		bool log = false;
		for (int i = 0; i < args.Length; i += 2)
		{
			string value = i + 1 < args.Length ? args[i + 1] : null;
			if (args[i] == "--log") { log = true; i--; }
			// Breeding partners meet through a typed ID and password instead of a QR code.
			else if (args[i] == "--password") { Master.QrCodeUsed = false; i--; }
			else if (args[i] == "--server" && value != null) server = value;
			else if (args[i] == "--content" && value != null) content = value;
			else if (args[i] == "--data" && value != null) data = value;
			else
			{
				Console.Error.WriteLine("usage: Host.exe [--server URL | --content DIR] [--data DIR] [--password] [--log]");
				return 2;
			}
		}

		GameServer gs = null;
		if (server == null)
		{
			content = Path.GetFullPath(content ?? (Directory.Exists("content") ? "content"
				: Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "content")));
			gs = GameServer.Start(0, content);
			server = gs.BaseUrl;
			Console.WriteLine("server stand-in at " + server + " serving " + content);
		}
		if (!server.EndsWith("/")) server += "/";
		Directory.CreateDirectory(data);
		Application.persistentDataPath = Path.GetFullPath(data);
		Console.WriteLine("save files in " + Application.persistentDataPath);

		// The game's Debug.Log lines only with --log.
		if (!log) Debug.output = null;
		Scenes.Register(server);
		Engine.LoadFirstScene();
		Engine.Step();
		Console.WriteLine(status());

		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = Regex.Replace(line, @"(^|\s)#.*$", "").Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			if (line == "quit") break;
			try { run(line); }
			catch (Exception ex) { Console.WriteLine("! " + ex.Message); }
		}
		if (Engine.QuitRequested) Console.WriteLine("the game quit");
		if (gs != null) gs.Stop();
		return 0;
	}

	public static void run(string line)
	{
		var m = Regex.Match(line, @"^(\S+)\s*(.*)$");
		string cmd = m.Groups[1].Value, rest = m.Groups[2].Value;
		var a = Regex.Matches(rest, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
			.Select(x => x.Groups[1].Success ? x.Groups[1].Value : x.Groups[2].Value).ToArray();
		switch (cmd)
		{
			case "wait": Engine.Run(float.Parse(a[0], CultureInfo.InvariantCulture)); break;
			case "tap": Input.SimulateTouch(); Engine.Step(); break;
			case "click": click(a[0], a.Length > 1 ? a[1] : null); Engine.Step(); break;
			case "type": type(a[0], Regex.Replace(rest, "^(\"[^\"]*\"|\\S+)\\s?", "")); break;
			case "drag": drag(a[0], a[1]); Engine.Run(0.1f); break;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); Engine.Step(); break;
			case "screen": screen(); return;
			case "snap": snap(a[0], a[1]); break;
			case "camera": WebCamTexture.sourceImagePath = a.Length > 0 ? a[0] : null; break;
			case "wifi":
				Application.internetReachability = a[0] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork
					: NetworkReachability.ReachableViaCarrierDataNetwork;
				break;
			default:
				Console.WriteLine("? commands: wait S, tap, click HANDLER [OBJECT], type PATH TEXT, drag OBJECT TARGET, "
					+ "pause, resume, screen, snap PATH FILE, camera FILE, wifi on|off, quit");
				return;
		}
		Console.WriteLine(status());
	}

	// ---- input ----

	/// <summary>An NGUI button's OnClick: the public method on an active component ("Class.method" picks
	/// the class), given the object when it takes one, or a value for another parameter.</summary>
	static void click(string handler, string arg)
	{
		int dot = handler.LastIndexOf('.');
		string cls = dot > 0 ? handler.Substring(0, dot) : null, name = handler.Substring(dot + 1);
		GameObject obj = arg == null ? null : resolve(arg);
		if (obj != null && (obj.GetComponents<UIButton>().Any(b => !b.enabled || !b.isEnabled) || obj.GetComponents<Collider>().Any(c => !c.enabled)))
		{
			Console.WriteLine("! " + arg + " does not take taps now");
			return;
		}
		var comps = (obj != null ? obj.GetComponents<MonoBehaviour>() : new MonoBehaviour[0])
			.Concat(live().SelectMany(g => g.GetComponents<MonoBehaviour>()));
		foreach (var c in comps)
		{
			if (!c.enabled || (cls != null && c.GetType().Name != cls)) continue;
			var mi = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == name);
			if (mi == null) continue;
			var ps = mi.GetParameters();
			if (ps.Any(p => p.ParameterType == typeof(GameObject)) && obj == null)
			{
				Console.WriteLine("! " + name + " needs an object; no active object " + arg);
				return;
			}
			var args = ps.Select(p => p.ParameterType == typeof(GameObject) ? obj
				: p.ParameterType == typeof(Transform) && obj != null ? obj.transform
				: arg != null && obj == null ? Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)
				: p.HasDefaultValue ? p.DefaultValue
				: p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
			try
			{
				if (mi.Invoke(c, args) is IEnumerator e) c.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Engine.report(ex.InnerException); }
			return;
		}
		Console.WriteLine("! no active component has a public " + handler);
	}

	static void type(string path, string text)
	{
		var go = resolve(path);
		var label = go == null ? null : go.GetComponent<UILabel>();
		if (label == null) Console.WriteLine("! no label " + path);
		else label.text = text;
	}

	/// <summary>NGUI drag and drop: the object goes under the target (a board icon leaves a copy of
	/// itself, as its cloneOnDrag does). An icon whose collider is off cannot be picked up.</summary>
	static void drag(string what, string where)
	{
		GameObject obj = resolve(what), target = resolve(where);
		if (obj == null || target == null) { Console.WriteLine("! no active object " + (obj == null ? what : where)); return; }
		if (obj.GetComponents<Collider>().Any(c => !c.enabled)) { Console.WriteLine("! " + what + " cannot be picked up"); return; }
		if (Scenes.CloneOnDrag.Contains(obj))
		{
			var copy = (GameObject)UnityEngine.Object.Instantiate(obj);
			copy.name = obj.name;
			obj = copy;
		}
		obj.transform.SetParent(target.transform);
		obj.transform.localPosition = Vector3.zero;
		// The dragged object's drag events: NGUI's OnDrag as it moves, then the release the scene wires (a duck's OffDrag).
		send(obj, "OnDrag");
		send(obj, "OffDrag");
	}

	static void send(GameObject go, string method)
	{
		foreach (var c in go.GetComponents<MonoBehaviour>())
		{
			var mi = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (mi != null && c.enabled) mi.Invoke(c, null);
		}
	}

	/// <summary>Saves the picture a texture widget shows as a PNG file (e.g. a QR code for another phone's camera).</summary>
	static void snap(string path, string file)
	{
		var go = resolve(path);
		var tex = go == null ? null : go.GetComponents<UITexture>().Select(t => t.mainTexture).OfType<Texture2D>().FirstOrDefault();
		if (tex == null) { Console.WriteLine("! no picture at " + path); return; }
		File.WriteAllBytes(file, tex.EncodeToPNG());
		Console.WriteLine("saved " + file);
	}

	// ---- what is on screen ----

	static PageHandleMaster phm()
	{
		var go = GameObject.Find("PageHandleMaster");
		return go == null ? null : go.GetComponent<PageHandleMaster>();
	}

	static string pageName(int page)
	{
		Type e = Engine.CurrentScene == 1 ? typeof(LoginUseMainFlow.pageState)
			: Engine.CurrentScene == 2 ? typeof(MainPageUseMainFlow.pageState) : null;
		return e != null && Enum.IsDefined(e, page) ? Enum.GetName(e, page) : "?";
	}

	/// <summary>One line: scene, page and any dialog that is up.</summary>
	public static string status()
	{
		var s = "[scene " + Engine.CurrentScene;
		var p = phm();
		if (p == null) return s + "]";
		s += " page " + p.pageState + " " + pageName(p.pageState) + "]";
		if (p.showLoadPanel) s += " loading";
		if (p.showConfirmPanel) s += " | confirm: " + text(p.ConfirmPanel, "Button/Label");
		if (p.showAlertPanel) s += " | alert: " + text(p.AlertPanel, "Button/Label");
		if (p.showErrorPanel) s += " | error: " + text(p.ErrorPanel, "Button/Label");
		return s;
	}

	/// <summary>The active panels (children of the scene's UI Root and PageHandleMaster objects) with
	/// the text of their active labels.</summary>
	static void screen()
	{
		Console.WriteLine(status());
		foreach (var holder in new[] { "UI Root", "PageHandleMaster" })
		{
			var root = GameObject.Find(holder);
			if (root == null) continue;
			foreach (Transform panel in root.transform)
			{
				if (!panel.gameObject.activeSelf || panel.name.StartsWith("Fade")) continue;
				Console.WriteLine("  " + panel.name);
				foreach (var t in tree(panel.gameObject).Skip(1))
					foreach (var l in t.GetComponents<UILabel>())
						if (clean(l.text).Length > 0) Console.WriteLine("    " + pathOf(t.transform, panel) + ": " + clean(l.text));
			}
		}
	}

	static string text(GameObject go, string path)
	{
		var t = walk(go.transform, path.Split('/'), 0);
		var l = t == null ? null : t.GetComponents<UILabel>().FirstOrDefault();
		return l == null ? "" : clean(l.text);
	}

	static string clean(string s)
	{
		return Regex.Replace(s ?? "", @"\[[0-9a-fA-F]{6}\]|\[-\]", "").Replace("\r", "").Replace("\n", " / ").Trim();
	}

	static string pathOf(Transform t, Transform top)
	{
		string p = t.name;
		for (t = t.parent; t != null && t != top; t = t.parent) p = t.name + "/" + p;
		return p;
	}

	// ---- objects ----

	/// <summary>The active object named by path: its first part is any active object's name, the rest its children.</summary>
	static GameObject resolve(string path)
	{
		var parts = path.Split('/');
		foreach (var go in live())
			if (go.name == parts[0])
			{
				var t = walk(go.transform, parts, 1);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
		return null;
	}

	static Transform walk(Transform t, string[] parts, int from)
	{
		for (int i = from; i < parts.Length && t != null; i++)
		{
			Transform next = null;
			foreach (Transform c in t) if (c.name == parts[i]) { next = c; break; }
			t = next;
		}
		return t;
	}

	static IEnumerable<GameObject> live() { return Engine.RootObjects().SelectMany(tree); }

	static IEnumerable<GameObject> tree(GameObject go)
	{
		if (go == null || !go.activeSelf) yield break;
		yield return go;
		foreach (Transform c in go.transform)
			foreach (var g in tree(c.gameObject)) yield return g;
	}
}
