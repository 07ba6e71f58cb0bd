// Stand-in for the game's server: the players it keeps in memory, and the plain tab-separated file
// they are saved to when the server is started with a state file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public partial class GameServer
{
	internal class DuckRec
	{
		public string Uuid, DuckId, Created, LastFeed = "0000-00-00 00:00:00";
		public bool HabitA, HabitB, Vaccine, Pill, AntiGrown, Hormone, Laid;
		public bool Sick, Dirty, Starve, Old, Ordinary;
		public int[] Food = new int[16];

		/// <summary>
		/// The 32-field [duck] record of a login reply.
		/// </summary>
		public string record()
		{
			List<string> f = new List<string> { Uuid, DuckId, Created, b(HabitA), b(HabitB), b(Vaccine), b(Pill), b(AntiGrown), b(Hormone), b(Laid) };
			foreach (int c in Food) { f.Add(c.ToString()); }
			f.AddRange(new string[] { b(Sick), b(Dirty), b(Starve), b(Old), b(Ordinary), LastFeed });
			return string.Join(";", f.ToArray());
		}

		public static DuckRec parse(string[] f)
		{
			if (f.Length < 32) { return null; }
			DuckRec d = new DuckRec();
			d.Uuid = f[0]; d.DuckId = f[1]; d.Created = f[2];
			d.HabitA = f[3] == "1"; d.HabitB = f[4] == "1"; d.Vaccine = f[5] == "1"; d.Pill = f[6] == "1";
			d.AntiGrown = f[7] == "1"; d.Hormone = f[8] == "1"; d.Laid = f[9] == "1";
			for (int i = 0; i < 16; i++) { int.TryParse(f[10 + i], out d.Food[i]); }
			d.Sick = f[26] == "1"; d.Dirty = f[27] == "1"; d.Starve = f[28] == "1"; d.Old = f[29] == "1"; d.Ordinary = f[30] == "1";
			d.LastFeed = f[31];
			return d;
		}
	}

	internal class EggRec
	{
		public string Uuid, Tex, Created, Nest = "-1", ParentA, ParentB, Partner;
		public int Rarity, Alpha = 255;
		public bool Sun, Cloth;

		/// <summary>
		/// The 11-field [egg] record (also the [newegg] record).
		/// </summary>
		public string record()
		{
			return string.Join(";", new string[] { Uuid, Rarity.ToString(), Tex, Created, b(Sun), b(Cloth), Nest, ParentA, ParentB, Partner, Alpha.ToString() });
		}

		public static EggRec parse(string[] f)
		{
			if (f.Length < 11) { return null; }
			EggRec e = new EggRec();
			e.Uuid = f[0]; int.TryParse(f[1], out e.Rarity); e.Tex = f[2]; e.Created = f[3];
			e.Sun = f[4] == "1"; e.Cloth = f[5] == "1"; e.Nest = f[6];
			e.ParentA = f[7]; e.ParentB = f[8]; e.Partner = f[9]; int.TryParse(f[10], out e.Alpha);
			return e;
		}
	}

	internal class Sale
	{
		public string Product, Time;
		public int Weight, Price;
	}

	internal class Player
	{
		public string Id, Key, Name, TransferCode, Created, LastLogin, LastAwardDay = string.Empty;
		public int Money;
		// The [m] value of the client's tmp file that matches Money (see mergeTmp); null = none yet.
		public int? SyncBase;
		public int[] Items = new int[9];
		// Set once the first login reply has been served: the tutorial flag is 1 from then on.
		public bool FirstLoginServed;
		public List<DuckRec> Ducks = new List<DuckRec>();
		public List<EggRec> Eggs = new List<EggRec>();
		// Eggs waiting for this player (the breeding sender) by the uuid of the sender's duck.
		public Dictionary<string, EggRec> Pending = new Dictionary<string, EggRec>();
		public List<Sale> Sales = new List<Sale>();
	}

	internal class Store
	{
		public List<Player> Players = new List<Player>();

		public Player byId(string id)
		{
			return Players.Find(p => p.Id == id);
		}

		public void save(string file)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("# duck farm server stand-in state, tab separated\n");
			foreach (Player p in Players)
			{
				line(sb, "player", p.Id, p.Key, p.Name, p.TransferCode, p.Created, p.LastLogin, p.Money.ToString(),
					p.SyncBase.HasValue ? p.SyncBase.Value.ToString() : "-", join(p.Items),
					b(p.FirstLoginServed), p.LastAwardDay == string.Empty ? "-" : p.LastAwardDay);
				foreach (DuckRec d in p.Ducks) { line(sb, "duck", p.Id, d.record()); }
				foreach (EggRec e in p.Eggs) { line(sb, "egg", p.Id, e.record()); }
				foreach (KeyValuePair<string, EggRec> kv in p.Pending) { line(sb, "pending", p.Id, kv.Key, kv.Value.record()); }
				foreach (Sale s in p.Sales) { line(sb, "sale", p.Id, s.Product, s.Time, s.Weight.ToString(), s.Price.ToString()); }
			}
			string tmp = file + ".tmp";
			File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
			if (File.Exists(file)) { File.Delete(file); }
			File.Move(tmp, file);
		}

		public static Store load(string file)
		{
			Store s = new Store();
			foreach (string l in File.ReadAllLines(file, Encoding.UTF8))
			{
				string[] f = l.Split('\t');
				if (l.StartsWith("#") || f.Length < 3) { continue; }
				if (f[0] == "player" && f.Length >= 12)
				{
					Player p = new Player();
					p.Id = f[1]; p.Key = f[2]; p.Name = f[3]; p.TransferCode = f[4]; p.Created = f[5]; p.LastLogin = f[6];
					int.TryParse(f[7], out p.Money);
					int sb;
					if (int.TryParse(f[8], out sb)) { p.SyncBase = sb; }
					ints(f[9], p.Items);
					p.FirstLoginServed = f[10] == "1";
					p.LastAwardDay = f[11] == "-" ? string.Empty : f[11];
					s.Players.Add(p);
					continue;
				}
				Player o = s.byId(f[1]);
				if (o == null) { continue; }
				if (f[0] == "duck") { DuckRec d = DuckRec.parse(f[2].Split(';')); if (d != null) { o.Ducks.Add(d); } }
				else if (f[0] == "egg") { EggRec e = EggRec.parse(f[2].Split(';')); if (e != null) { o.Eggs.Add(e); } }
				else if (f[0] == "pending" && f.Length >= 4) { EggRec e = EggRec.parse(f[3].Split(';')); if (e != null) { o.Pending[f[2]] = e; } }
				else if (f[0] == "sale" && f.Length >= 6)
				{
					Sale x = new Sale { Product = f[2], Time = f[3] };
					int.TryParse(f[4], out x.Weight); int.TryParse(f[5], out x.Price);
					o.Sales.Add(x);
				}
			}
			return s;
		}

		static void line(StringBuilder sb, params string[] f)
		{
			sb.Append(string.Join("\t", f)).Append('\n');
		}

		static string join(int[] a)
		{
			return string.Join(";", Array.ConvertAll(a, x => x.ToString()));
		}

		static void ints(string s, int[] into)
		{
			string[] f = s.Split(';');
			for (int i = 0; i < into.Length && i < f.Length; i++) { int.TryParse(f[i], out into[i]); }
		}
	}

	static string b(bool v)
	{
		return v ? "1" : "0";
	}
}
