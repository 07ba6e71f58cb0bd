// Stand-in for the game's server: a plain HTTP server on 127.0.0.1 that answers the client's
// requests (logincheck.php, register.php, transfer.php, login.php) and serves the content download
// (download/version.txt and the files of content/). It is not a rebuild of the real server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public partial class GameServer
{
	const string SEP = "{#~|}";

	HttpListener listener;
	Thread thread;
	Content content;
	Store store;
	string stateFile;
	Random rng = new Random();

	public string BaseUrl { get; private set; }
	/// <summary>How far the server's clock runs ahead of this machine's; tests move it to let time pass.</summary>
	public TimeSpan ClockOffset;

	/// <summary>
	/// Starts serving at once on a background thread. Port 0 picks a free port. With a stateFile the
	/// players are read from it (when it exists) and written back after every request.
	/// </summary>
	public static GameServer Start(int port, string contentDir, string stateFile = null)
	{
		if (!Directory.Exists(contentDir))
		{
			throw new DirectoryNotFoundException("content folder not found: " + contentDir);
		}
		GameServer s = new GameServer();
		s.content = new Content(contentDir);
		s.stateFile = stateFile;
		s.store = (stateFile != null && File.Exists(stateFile)) ? Store.load(stateFile) : new Store();
		for (int attempt = 0; ; attempt++)
		{
			int p = port == 0 ? freePort() : port;
			HttpListener l = new HttpListener();
			l.Prefixes.Add("http://127.0.0.1:" + p + "/");
			try
			{
				l.Start();
			}
			catch (Exception)
			{
				l.Close();
				if (port != 0 || attempt >= 5) { throw; }
				continue;
			}
			s.listener = l;
			s.BaseUrl = "http://127.0.0.1:" + p + "/";
			break;
		}
		s.thread = new Thread(s.loop);
		s.thread.IsBackground = true;
		s.thread.Start();
		return s;
	}

	public void Stop()
	{
		try { listener.Stop(); listener.Close(); } catch (Exception) { }
		if (thread != null && thread != Thread.CurrentThread) { thread.Join(2000); }
	}

	public static int Main(string[] args)
	{
		int port = 5123;
		string contentDir = "content";
		string state = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--port": port = int.Parse(args[i + 1]); break;
				case "--content": contentDir = args[i + 1]; break;
				case "--state": state = args[i + 1]; break;
				default:
					Console.Error.WriteLine("usage: GameServer.exe --port N --content DIR [--state FILE]");
					return 2;
			}
		}
		GameServer s = Start(port, contentDir, state);
		Console.WriteLine(s.BaseUrl);
		ManualResetEvent quit = new ManualResetEvent(false);
		Console.CancelKeyPress += (o, e) => { e.Cancel = true; quit.Set(); };
		quit.WaitOne();
		s.Stop();
		return 0;
	}

	static int freePort()
	{
		TcpListener t = new TcpListener(IPAddress.Loopback, 0);
		t.Start();
		int p = ((IPEndPoint)t.LocalEndpoint).Port;
		t.Stop();
		return p;
	}

	void loop()
	{
		while (true)
		{
			HttpListenerContext ctx;
			try
			{
				ctx = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				handle(ctx);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: " + e);
				try { send(ctx, 500, Encoding.UTF8.GetBytes("server error")); } catch (Exception) { }
			}
		}
	}

	void handle(HttpListenerContext ctx)
	{
		string path = ctx.Request.Url.AbsolutePath.TrimStart('/');
		if (path.StartsWith("download/"))
		{
			byte[] file = content.get(path.Substring("download/".Length));
			if (file == null) { send(ctx, 404, Encoding.UTF8.GetBytes("not found")); }
			else { send(ctx, 200, file); }
			return;
		}
		if (path != "logincheck.php" && path != "register.php" && path != "transfer.php" && path != "login.php")
		{
			send(ctx, 404, Encoding.UTF8.GetBytes("not found"));
			return;
		}
		string action = formField(ctx.Request, "action");
		string plain = null;
		if (action != null)
		{
			try { plain = SecurityUtility.decrypt(action); } catch (Exception) { plain = null; }
		}
		string reply;
		if (plain == null)
		{
			reply = refuse("error", "請求格式錯誤");
		}
		else
		{
			// The address the client used, so the logincheck [dlc] points back at this server.
			string baseUrl = "http://" + ctx.Request.Url.Authority + "/";
			reply = answer(path, plain, baseUrl);
			if (stateFile != null) { store.save(stateFile); }
		}
		send(ctx, 200, Encoding.ASCII.GetBytes(SecurityUtility.encrypt(reply)));
	}

	static void send(HttpListenerContext ctx, int status, byte[] body)
	{
		ctx.Response.StatusCode = status;
		ctx.Response.ContentType = "application/octet-stream";
		ctx.Response.ContentLength64 = body.Length;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.OutputStream.Close();
	}

	/// <summary>
	/// The form field from an urlencoded POST body, or from the query string.
	/// </summary>
	static string formField(HttpListenerRequest req, string name)
	{
		string body = string.Empty;
		if (req.HasEntityBody)
		{
			using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8)) { body = r.ReadToEnd(); }
		}
		string query = req.Url.Query.TrimStart('?');
		foreach (string part in (body + "&" + query).Split('&'))
		{
			int eq = part.IndexOf('=');
			if (eq <= 0 || part.Substring(0, eq) != name) { continue; }
			string v = Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
			// The value is Base64, which has no spaces: a '+' sent unescaped comes back as ' '.
			return v.Replace(' ', '+');
		}
		return null;
	}

	static string refuse(string state, string message)
	{
		return "[error]" + state + ";" + message + "[/error]";
	}

	// Tag helpers as the client reads them: from the FIRST [tag] to the LAST [/tag].
	internal static bool hasTag(string s, string tag)
	{
		return s != null && s.IndexOf("[" + tag + "]", StringComparison.Ordinal) >= 0;
	}

	internal static string tagText(string s, string tag)
	{
		if (s == null) { return string.Empty; }
		int a = s.IndexOf("[" + tag + "]", StringComparison.Ordinal);
		int b = s.LastIndexOf("[/" + tag + "]", StringComparison.Ordinal);
		if (a < 0 || b < a + tag.Length + 2) { return string.Empty; }
		a += tag.Length + 2;
		return s.Substring(a, b - a);
	}

	internal static string[] tagFields(string s, string tag)
	{
		return tagText(s, tag).Split(';');
	}

	internal static string[] records(string s)
	{
		return s.Split(new string[] { SEP }, StringSplitOptions.None);
	}
}
