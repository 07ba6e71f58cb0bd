// Stand-in for the game's server: the content download. Every folder of content/ is served under
// download/<folder>/<name> in the form the client reads, listed in download/version.txt with the MD5
// of the served bytes. It also reads the duck table of content/txt/data for the game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

public partial class GameServer
{
	internal class DuckType
	{
		public string Id, Name, ProductUuid;
		public int Rare, BaseWeight;
		public TimeSpan GrowTime;
		public bool Special;
	}

	internal class Content
	{
		// The client decodes the files of these folders as images (SecurityUtility.decryptDlcImg).
		static readonly string[] imageFolders = { "duck", "egg", "icon_egg", "icon_food", "icon_item", "nest" };
		// Skins the client shows for problem, ordinary/young and old ducks; never drawn or hatched.
		static readonly string[] specialSkins = { "00001", "00004", "00005", "00006", "00072" };
		// A 1x1 transparent PNG, served for an empty (placeholder) image file.
		static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

		readonly string dir;
		string fingerprint;
		Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

		public string VersionText = string.Empty;
		public string Code = string.Empty;
		public List<DuckType> Ducks = new List<DuckType>();
		// Shop ids of the egg items (category 1) in slot order: sunlight, cloth, nest A, nest B.
		public List<string> EggItemIds = new List<string>();

		public Content(string dir)
		{
			this.dir = Path.GetFullPath(dir);
			refresh();
		}

		/// <summary>
		/// The served bytes of "<folder>/<name>", or null; "version.txt" is the index.
		/// </summary>
		public byte[] get(string relative)
		{
			// The index is made afresh; the files it lists are served as it was made.
			if (relative == "version.txt") { refresh(); return Encoding.UTF8.GetBytes(VersionText); }
			byte[] b;
			return files.TryGetValue(relative, out b) ? b : null;
		}

		public DuckType duck(string id)
		{
			return Ducks.Find(d => d.Id == id);
		}

		/// <summary>
		/// Rebuilds everything when a file of content/ was added, removed or changed.
		/// </summary>
		public void refresh()
		{
			List<string[]> list = new List<string[]>();
			StringBuilder fp = new StringBuilder();
			foreach (string folder in sorted(Directory.GetDirectories(dir)))
			{
				string f = Path.GetFileName(folder);
				if (f.StartsWith(".")) { continue; }
				foreach (string file in sorted(Directory.GetFiles(folder)))
				{
					string n = Path.GetFileName(file);
					if (n.StartsWith(".")) { continue; }
					FileInfo info = new FileInfo(file);
					list.Add(new string[] { f, n, file });
					fp.Append(f).Append('/').Append(n).Append(':').Append(info.Length).Append(':').Append(info.LastWriteTimeUtc.Ticks).Append('|');
				}
			}
			if (fp.ToString() == fingerprint) { return; }

			Dictionary<string, byte[]> served = new Dictionary<string, byte[]>();
			List<string> index = new List<string>();
			foreach (string[] e in list)
			{
				byte[] raw = File.ReadAllBytes(e[2]);
				byte[] b;
				if (e[0] == "txt")
				{
					// One line: the client reads only the first line of a text file.
					b = Encoding.ASCII.GetBytes(SecurityUtility.encryptInternalDat(Encoding.UTF8.GetString(raw).Trim()));
				}
				else if (Array.IndexOf(imageFolders, e[0]) >= 0)
				{
					b = encryptImage(raw.Length == 0 ? blankPng : raw);
				}
				else
				{
					b = raw;
				}
				served[e[0] + "/" + e[1]] = b;
				index.Add("[file]" + e[0] + ";" + e[1] + ";" + md5(b) + "[/file]");
			}
			files = served;
			VersionText = string.Join(SEP, index.ToArray());
			Code = md5(Encoding.UTF8.GetBytes(VersionText));
			string dataFile = Path.Combine(Path.Combine(dir, "txt"), "data");
			string data = File.Exists(dataFile) ? File.ReadAllText(dataFile, Encoding.UTF8) : string.Empty;
			Ducks = readDucks(data);
			EggItemIds = new List<string>();
			foreach (string r in records(tagText(data, "shops")))
			{
				string[] f = tagFields(r, "r");
				if (hasTag(r, "r") && f.Length >= 5 && f[1] == "1") { EggItemIds.Add(f[0]); }
			}
			fingerprint = fp.ToString();
		}

		static List<DuckType> readDucks(string text)
		{
			List<DuckType> list = new List<DuckType>();
			foreach (string r in records(tagText(text, "ducks")))
			{
				if (!hasTag(r, "duck")) { continue; }
				string[] f = tagFields(r, "duck");
				if (f.Length < 12) { continue; }
				DuckType d = new DuckType();
				d.Id = f[0];
				d.Name = f[1];
				int.TryParse(f[3], out d.Rare);
				string[] t = f[4].Split(':');
				int h = 0, m = 0, s = 0;
				if (t.Length >= 3) { int.TryParse(t[0], out h); int.TryParse(t[1], out m); int.TryParse(t[2], out s); }
				d.GrowTime = new TimeSpan(h, m, s);
				int.TryParse(f[7], out d.BaseWeight);
				d.ProductUuid = f[11];
				d.Special = Array.IndexOf(specialSkins, d.Id) >= 0;
				list.Add(d);
			}
			return list;
		}

		static string[] sorted(string[] a)
		{
			Array.Sort(a, StringComparer.Ordinal);
			return a;
		}

		static string md5(byte[] b)
		{
			using (MD5 h = MD5.Create())
			{
				StringBuilder sb = new StringBuilder();
				foreach (byte x in h.ComputeHash(b)) { sb.Append(x.ToString("x2")); }
				return sb.ToString();
			}
		}

		/// <summary>
		/// Base64 of Rijndael-256 (CBC, PKCS7) of the image bytes with the client's image key, which
		/// is read from SecurityUtility's private fields.
		/// </summary>
		static byte[] encryptImage(byte[] plain)
		{
			BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Static;
			string key = (string)typeof(SecurityUtility).GetField("KEY_IMG", bf).GetValue(null);
			string iv = (string)typeof(SecurityUtility).GetField("IV_IMG", bf).GetValue(null);
			using (RijndaelManaged rj = new RijndaelManaged())
			{
				rj.Padding = PaddingMode.PKCS7;
				rj.Mode = CipherMode.CBC;
				rj.KeySize = 256;
				rj.BlockSize = 256;
				using (ICryptoTransform e = rj.CreateEncryptor(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(iv)))
				{
					return Encoding.ASCII.GetBytes(Convert.ToBase64String(e.TransformFinalBlock(plain, 0, plain.Length)));
				}
			}
		}
	}
}
