// Stand-in for Unity's devices and services: Application, Input (touch from the host; a phone has no mouse), Screen,
// Debug, Resources, textures (real PNG/JPG work through System.Drawing), the camera (frames from an image
// file the host names), sound (plays nowhere; an AudioSource only records that it played), Animator (every
// animation ends at once) and WWW (real HTTP GET/POST and file:// reads).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum KeyCode { Space = 32 }
	public enum AudioType { MPEG = 13 }

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath { get; set; } = Path.Combine(Environment.CurrentDirectory, "data");
		/// <summary>
		/// Always Android in this stub, unlike Unity, which reports the platform the game actually
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void Quit() { Engine.QuitRequested = true; }
		/// <summary>
		/// Empty body: no file is written, unlike Unity, which saves a screenshot of the frame.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize) { }
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	/// <summary>Touch comes from the host: SimulateTouch gives one Began touch during the next frame. A phone
	/// has no mouse button to press.</summary>
	public static class Input
	{
		static int pendingTouches;
		static Touch[] current = new Touch[0];

		internal static void reset() { pendingTouches = 0; current = new Touch[0]; }

		public static void SimulateTouch() { pendingTouches++; }

		internal static void beginFrame()
		{
			current = Enumerable.Repeat(new Touch { phase = TouchPhase.Began }, pendingTouches).ToArray();
			pendingTouches = 0;
		}

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return current; } }
		/// <summary>
		/// Always false in this stub, while Unity by default also reports a touch as mouse button
		/// 0; only the touches array reaches the game here.
		/// </summary>
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 720 by 1280 screen, unlike Unity, which gives the real resolution of the device.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Debug
	{
		/// <summary>Where Debug.Log writes; the host may send it elsewhere.</summary>
		public static TextWriter output = Console.Out;
		public static void Log(object message) { output?.WriteLine("[log] " + message); }
	}

	public static class Resources
	{
		/// <summary>Built-in assets are not shipped: a blank placeholder of the kind the path asks for.</summary>
		public static Object Load(string path)
		{
			string n = path.Substring(path.LastIndexOf('/') + 1);
			if (path.StartsWith("Bgm/")) return new AudioClip { name = n };
			return new Texture2D(1, 1) { name = n };
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		Color32[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width; this.height = height;
			pixels = new Color32[Math.Max(0, width * height)];
		}

		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
		public void SetPixels32(Color32[] colors) { pixels = (Color32[])colors.Clone(); }
		/// <summary>
		/// Does nothing: the pixels already live in the array, whereas Unity uploads them to the
		/// GPU here.
		/// </summary>
		public void Apply() { }

		/// <summary>Decodes a PNG or JPG; on bad data it answers false and keeps the texture as it was.</summary>
		public bool LoadImage(byte[] data)
		{
			int w, h; Color32[] px;
			if (!Imaging.Decode(data, out w, out h, out px)) return false;
			width = w; height = h; pixels = px;
			return true;
		}

		public byte[] EncodeToPNG() { return Imaging.EncodePng(width, height, pixels); }
	}

	internal static class Imaging
	{
		/// <summary>Row 0 of the pixels is the bottom row, as in Unity.</summary>
		internal static bool Decode(byte[] data, out int w, out int h, out Color32[] px)
		{
			w = h = 0; px = null;
			if (data == null || data.Length == 0) return false;
			try
			{
				using (var ms = new MemoryStream(data))
				using (var bmp = new Bitmap(ms))
				{
					w = bmp.Width; h = bmp.Height;
					px = new Color32[w * h];
					var bd = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
					var raw = new byte[bd.Stride * h];
					Marshal.Copy(bd.Scan0, raw, 0, raw.Length);
					bmp.UnlockBits(bd);
					for (int y = 0; y < h; y++)
						for (int x = 0; x < w; x++)
						{
							int i = y * bd.Stride + x * 4;
							px[(h - 1 - y) * w + x] = new Color32(raw[i + 2], raw[i + 1], raw[i], raw[i + 3]);
						}
					return true;
				}
			}
			catch (Exception) { return false; }
		}

		internal static byte[] EncodePng(int w, int h, Color32[] px)
		{
			if (w <= 0 || h <= 0) return new byte[0];
			using (var bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb))
			{
				var bd = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
				var raw = new byte[bd.Stride * h];
				for (int y = 0; y < h; y++)
					for (int x = 0; x < w; x++)
					{
						var c = px[(h - 1 - y) * w + x];
						int i = y * bd.Stride + x * 4;
						raw[i] = c.b; raw[i + 1] = c.g; raw[i + 2] = c.r; raw[i + 3] = c.a;
					}
				Marshal.Copy(raw, 0, bd.Scan0, raw.Length);
				bmp.UnlockBits(bd);
				using (var ms = new MemoryStream()) { bmp.Save(ms, ImageFormat.Png); return ms.ToArray(); }
			}
		}
	}

	/// <summary>The device camera: each frame is read from the image file named by sourceImagePath.</summary>
	public sealed class WebCamTexture : Texture
	{
		public static string sourceImagePath;
		Color32[] frame;
		string loadedPath;
		DateTime loadedStamp;

		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		bool grab()
		{
			if (!isPlaying || sourceImagePath == null || !File.Exists(sourceImagePath)) return false;
			var stamp = File.GetLastWriteTimeUtc(sourceImagePath);
			if (frame != null && loadedPath == sourceImagePath && loadedStamp == stamp) return true;
			int w, h; Color32[] px;
			if (!Imaging.Decode(File.ReadAllBytes(sourceImagePath), out w, out h, out px)) return false;
			frame = px; width = w; height = h; loadedPath = sourceImagePath; loadedStamp = stamp;
			return true;
		}

		public override int width { get { grab(); return base.width == 0 ? 16 : base.width; } protected set { base.width = value; } }
		public override int height { get { grab(); return base.height == 0 ? 16 : base.height; } protected set { base.height = value; } }
		public Color32[] GetPixels32() { return grab() ? (Color32[])frame.Clone() : new Color32[width * height]; }
	}

	public sealed class AudioClip : Object { }

	/// <summary>Plays nowhere: it records that it played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public int playCount { get; private set; }
		public void Play() { isPlaying = true; playCount++; }
	}

	public struct AnimatorStateInfo
	{
		/// <summary>Every animation has already ended, so the state is whatever the game waits for.</summary>
		public bool IsName(string name) { return true; }
		public bool IsTag(string tag) { return true; }
	}

	public class Animator : Behaviour, IMadeOnDemand
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class Collider : Component, IMadeOnDemand
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Always null in this stub, unlike Unity, which gives the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return null; } }
		public Rect rect { get; set; }
		public float orthographicSize { get; set; }
		/// <summary>
		/// Gives the position back unchanged, with none of the projection onto the screen that
		/// Unity does.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		internal byte[] encode()
		{
			return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
		}
	}

	/// <summary>The request is made when the WWW is built; a coroutine that yields it goes on in the next frame.</summary>
	public class WWW : IDisposable
	{
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		readonly string url;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("file://"))
				{
					string path = url.Substring("file://".Length);
					if (!File.Exists(path)) error = "Couldn't open file " + path;
					else bytes = File.ReadAllBytes(path);
				}
				else fetch(form);
			}
			catch (Exception ex) { error = ex.Message; }
		}

		void fetch(WWWForm form)
		{
			var req = (HttpWebRequest)WebRequest.Create(url);
			req.Proxy = null;
			req.Timeout = 30000;
			if (form != null)
			{
				byte[] body = form.encode();
				req.Method = "POST";
				req.ContentType = "application/x-www-form-urlencoded";
				req.ContentLength = body.Length;
				using (var s = req.GetRequestStream()) s.Write(body, 0, body.Length);
			}
			try
			{
				using (var resp = (HttpWebResponse)req.GetResponse()) bytes = read(resp);
			}
			catch (WebException ex) when (ex.Response is HttpWebResponse r)
			{
				bytes = read(r);
				error = (int)r.StatusCode + " " + r.StatusDescription;
			}
		}

		static byte[] read(HttpWebResponse resp)
		{
			using (var s = resp.GetResponseStream())
			using (var ms = new MemoryStream()) { s.CopyTo(ms); return ms.ToArray(); }
		}

		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			// A clip named after the last part of the URL with no sound data in it, unlike Unity,
			// which decodes the downloaded bytes.
			return new AudioClip { name = url.Substring(url.LastIndexOf('/') + 1) };
		}

		public void Dispose() { }
	}
}
