// Stand-in for the game's server: the answers to logincheck, register, transfer and the login
// family (login, draw, sell, incubate_create, incubate_reply, egg_born, pay_coin), each computed
// from the request and the stored players, in the reply format the client parses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

public partial class GameServer
{
	// [sys] values: feed gap 3 h, hold 5..20, a dropping per duck every 2 h (at most 10), eggs hatch
	// in 3 min, pill doubles food weight, old 72 h after grown, price = weight x (1.5 + 0.5 x stars).
	const int FEED_GAP = 3, HOLD_MIN = 5, HOLD_MAX = 20, SHIT_GAP = 2, SHIT_MAX = 10, EGG_MINUTES = 3;
	const int WEIGHT_MULT = 2, WEIGHT_PROBLEM = 100, WEIGHT_NORMAL = 200, PRICE_OLD = 100, PRICE_PROBLEM = 50;
	const string OLD_TIME = "72:00:00", FACTOR_A = "1.5", FACTOR_B = "0.5";

	const int START_MONEY = 5000, FIRST_AWARD = 500, DAILY_AWARD = 100;
	static readonly int[] START_ITEMS = { 0, 1, 1, 0, 0, 1, 1, 0, 0 };

	// Foods: id, pic (icon_food/<pic>, also the habit food of the duck table), name, description, cost, weight.
	static readonly string[][] FOODS = {
		new[] { "1", "00001", "穀物", "平價糧食，鴨鴨最愛", "10", "5" },
		new[] { "2", "00002", "粟米", "香甜粟米粒", "20", "8" },
		new[] { "3", "00003", "麵包", "烘得香脆的麵包碎", "30", "12" },
		new[] { "4", "00004", "菜葉", "新鮮菜葉，健康之選", "40", "15" },
		new[] { "5", "00005", "小魚", "河裡撈來的小魚", "60", "22" },
		new[] { "6", "00006", "蝦仔", "鮮甜蝦仔", "80", "30" },
		new[] { "7", "00007", "田螺", "營養豐富的田螺", "120", "45" },
		new[] { "8", "00008", "特級飼料", "鴨場專用高級飼料", "200", "70" },
	};

	// Pools: id, title, description, cost, lowest and highest stars. The tutorial draws from the
	// third one (C).
	static readonly string[][] POOLS = {
		new[] { "1", "A級鴨", "3至5星的名貴鴨種", "2500", "3", "5" },
		new[] { "2", "B級鴨", "2至4星的優質鴨種", "1200", "2", "4" },
		new[] { "3", "C級鴨", "1至2星的普通鴨種", "500", "1", "2" },
	};

	static readonly string[] IAP = { "8", "2000", "38", "12000", "178", "60000", "448", "200000" };

	string answer(string path, string plain, string baseUrl)
	{
		string[] f = plain.Split(';');
		switch (path)
		{
			case "logincheck.php":
				return f[0] == "logincheck" ? loginCheck(f, baseUrl) : refuse("error", "請求格式錯誤");
			case "register.php":
				return f[0] == "register" ? register(plain.Length > 9 ? plain.Substring(9) : string.Empty) : refuse("error", "請求格式錯誤");
			case "transfer.php":
				return f[0] == "transfer" && f.Length >= 3 ? transfer(f[1], f[2]) : refuse("error", "請求格式錯誤");
			default:
				return loginFamily(f);
		}
	}

	// logincheck;<ID>;<KEY>;<version>;<content code>
	string loginCheck(string[] f, string baseUrl)
	{
		content.refresh();
		Player p = f.Length >= 3 ? store.byId(f[1]) : null;
		bool pass = p != null && p.Key == f[2];
		return "[data][dlc]" + baseUrl + ";" + baseUrl + ";" + content.Code + "[/dlc][status]" + (pass ? "pass" : "fail") + "[/status][/data]";
	}

	// register;<name>
	string register(string name)
	{
		name = name.Trim();
		if (name.Length == 0) { return refuse("alert", "您叫無名氏咩？"); }
		if (name.Length > 10) { return refuse("alert", "請輸入10個字元內名稱"); }
		if (name.IndexOfAny(new char[] { ';', '[', ']', '|', '{', '}', '\t', '\r', '\n' }) >= 0)
		{
			return refuse("alert", "名稱不可以有 ; [ ] { } | 等符號");
		}
		long max = 100000000;
		foreach (Player o in store.Players)
		{
			long v;
			if (long.TryParse(o.Id, out v) && v > max) { max = v; }
		}
		Player p = new Player();
		p.Id = (max + 1).ToString();
		p.Key = hex(12);
		p.TransferCode = code(8);
		p.Name = name;
		p.Created = p.LastLogin = nowText();
		p.Money = START_MONEY;
		Array.Copy(START_ITEMS, p.Items, 9);
		store.Players.Add(p);
		return account(p);
	}

	// transfer;<ID>;<transfer code>: the account moves to the asking device with a new key and a
	// new transfer code, so the old device's login stops working.
	string transfer(string id, string transferCode)
	{
		Player p = store.byId(id.Trim());
		if (p == null || !string.Equals(p.TransferCode, transferCode.Trim(), StringComparison.OrdinalIgnoreCase))
		{
			return refuse("alert", "ID或轉移碼錯誤");
		}
		p.Key = hex(12);
		p.TransferCode = code(8);
		p.SyncBase = null;
		return account(p);
	}

	// The client saves this reply as its local "data" file.
	string account(Player p)
	{
		return "[data][rg]" + p.Id + ";" + p.Key + "[/rg][se]1;1;1;1[/se][dlc]" + content.Code + "[/dlc][/data]";
	}

	// <action>;<version>;<content code>;<ID>;<KEY>;<Base64 tmp>[;extras]
	string loginFamily(string[] f)
	{
		if (f.Length < 6) { return refuse("error", "請求格式錯誤"); }
		Player p = store.byId(f[3]);
		if (p == null || p.Key != f[4]) { return refuse("error", "帳戶資料錯誤，請重新開啟遊戲"); }
		content.refresh();
		int? reported = mergeTmp(p, decodeTmp(f[5]));
		int? sync = null;
		string reply;
		switch (f[0])
		{
			case "login": reply = login(p); break;
			case "draw": reply = draw(p, arg(f, 6)); break;
			case "sell": reply = sell(p, arg(f, 6), ref sync); break;
			case "incubate_create": reply = incubateCreate(p, arg(f, 6), arg(f, 7), arg(f, 8)); break;
			case "incubate_reply": reply = incubateReply(p, arg(f, 6)); break;
			case "egg_born": reply = eggBorn(p, arg(f, 6), arg(f, 7)); break;
			case "pay_coin": reply = refuse("alert", "未能核實今次購買，交易未有完成"); break;
			default: reply = refuse("error", "未知的請求"); break;
		}
		p.SyncBase = sync ?? reported ?? p.Money;
		return reply;
	}

	static string arg(string[] f, int i)
	{
		return i < f.Length ? f[i] : string.Empty;
	}

	static string decodeTmp(string b64)
	{
		try
		{
			string s = Encoding.UTF8.GetString(Convert.FromBase64String(b64));
			return s == "none" ? null : s;
		}
		catch (FormatException)
		{
			return null;
		}
	}

	/// <summary>
	/// Takes the client's tmp file as the player's state: money, items, duck feeding and care, egg
	/// care. Returns the tmp money, or null without one.
	///
	/// Money: the server also changes money (draw, sell, awards), and the client may send a tmp file
	/// written before it applied the change (the sell credit is added after the tmp is saved).
	/// SyncBase is the tmp money that stands for the stored money: a tmp still showing it brings
	/// nothing new. The phone only spends money, so any other value is taken only when it is not
	/// above the stored money.
	/// </summary>
	int? mergeTmp(Player p, string tmp)
	{
		if (tmp == null || !hasTag(tmp, "b")) { return null; }
		string bl = tagText(tmp, "b");
		// A tmp file written for another account (or an old key) is not this player's state.
		if (hasTag(bl, "ac") && tagText(bl, "ac") != p.Key) { return null; }
		int? reported = null;
		int m;
		if (hasTag(bl, "m") && int.TryParse(tagText(bl, "m"), out m))
		{
			if (p.SyncBase != m && m <= p.Money) { p.Money = m; }
			reported = m;
		}
		int[] items;
		if (hasTag(bl, "i") && ints(tagFields(bl, "i"), 9, out items)) { p.Items = items; }

		foreach (string r in records(tagText(tmp, "tds")))
		{
			if (!hasTag(r, "td")) { continue; }
			// uuid;lastFeed;food counts…;vaccine;pill;anti-grown;hormone;sick;dirty;starve;old;ordinary
			string[] t = tagFields(r, "td");
			int n = t.Length;
			DuckRec d = n >= 11 ? p.Ducks.Find(x => x.Uuid == t[0]) : null;
			if (d == null) { continue; }
			if (isDate(t[1])) { d.LastFeed = t[1]; }
			for (int i = 0; i < 16 && i < n - 11; i++) { int.TryParse(t[2 + i], out d.Food[i]); }
			d.Vaccine = t[n - 9] == "1"; d.Pill = t[n - 8] == "1"; d.AntiGrown = t[n - 7] == "1"; d.Hormone = t[n - 6] == "1";
			d.Sick = t[n - 5] == "1"; d.Dirty = t[n - 4] == "1"; d.Starve = t[n - 3] == "1"; d.Old = t[n - 2] == "1"; d.Ordinary = t[n - 1] == "1";
		}
		foreach (string r in records(tagText(tmp, "es")))
		{
			if (!hasTag(r, "er")) { continue; }
			// uuid;sunlight;cloth;nest;alpha
			string[] t = tagFields(r, "er");
			EggRec e = t.Length >= 5 ? p.Eggs.Find(x => x.Uuid == t[0]) : null;
			if (e == null) { continue; }
			e.Sun = t[1] == "1"; e.Cloth = t[2] == "1"; e.Nest = t[3];
			int.TryParse(t[4], out e.Alpha);
		}
		return reported;
	}

	string login(Player p)
	{
		List<string> awards = new List<string>();
		string today = nowText().Substring(0, 10);
		if (!p.FirstLoginServed)
		{
			p.Money += FIRST_AWARD;
			awards.Add("新手登入獎勵 $" + FIRST_AWARD);
		}
		else if (p.LastAwardDay != today)
		{
			p.Money += DAILY_AWARD;
			awards.Add("每日登入獎勵 $" + DAILY_AWARD);
		}
		p.LastAwardDay = today;
		// The tutorial runs on the first farm visit only: its reply says "not passed".
		string passed = b(p.FirstLoginServed);
		p.FirstLoginServed = true;
		p.LastLogin = nowText();
		StringBuilder sb = new StringBuilder("[data]");
		sb.Append(sys()).Append(basic(p, p.Money, passed)).Append(foods()).Append(pools());
		sb.Append(ducks(p)).Append(eggs(p)).Append(srs(p)).Append(rank(p)).Append(announcement());
		if (awards.Count > 0)
		{
			sb.Append("[awards]").Append(string.Join(SEP, awards.Select(a => "[award]" + a + "[/award]").ToArray())).Append("[/awards]");
		}
		sb.Append("[iap]").Append(string.Join(";", IAP)).Append("[/iap]");
		return sb.Append("[/data]").ToString();
	}

	// draw;…;<pool id>
	string draw(Player p, string poolId)
	{
		string[] pool = Array.Find(POOLS, x => x[0] == poolId);
		if (pool == null) { return refuse("alert", "找不到這個鴨池"); }
		int cost = int.Parse(pool[3]);
		if (p.Money < cost) { return refuse("alert", "金錢不足，無法購買"); }
		if (freeSlots(p) <= 0) { return refuse("alert", "可養鴨仔數目已達上限，無法購買"); }
		DuckType t = pick(rng.Next(int.Parse(pool[4]), int.Parse(pool[5]) + 1), null, null);
		if (t == null) { return refuse("error", "遊戲資料不足"); }
		DuckRec d = newDuck(t);
		p.Ducks.Add(d);
		p.Money -= cost;
		return "[data]" + basic(p, p.Money, b(p.FirstLoginServed)) + ducks(p) + "[draw]" + t.Rare + ";" + b(d.HabitA || d.HabitB) + "[/draw][/data]";
	}

	// sell;…;<duck uuid>. The reply's [basic] keeps the money before the sale: the client adds
	// [sell][1] itself when the UFO has gone.
	string sell(Player p, string uuid, ref int? sync)
	{
		DuckRec d = p.Ducks.Find(x => x.Uuid == uuid);
		if (d == null) { return refuse("alert", "找不到這隻鴨"); }
		string skin;
		int star, weight;
		look(d, out skin, out star, out weight);
		int price = sellPrice(skin, weight, star);
		DuckType st = content.duck(skin);
		int before = p.Money;
		p.Money += price;
		p.Ducks.Remove(d);
		p.Sales.Add(new Sale { Product = st != null ? st.ProductUuid : "dk_uuid_" + skin, Time = nowText(), Weight = weight, Price = price });
		// The client saves its tmp with the pre-sale money, then adds the price without saving.
		sync = before;
		return "[data]" + basic(p, before, b(p.FirstLoginServed)) + ducks(p) + srs(p) + "[sell]" + uuid + ";" + price + "[/sell][/data]";
	}

	// incubate_create;…;<own duck>;<sender's ID>;<sender's duck>, sent by the receiver (scanner).
	// Both players get an egg; the sender's waits until the sender's incubate_reply, which also
	// marks the sender's duck as having laid.
	string incubateCreate(Player p, string ownUuid, string otherId, string otherUuid)
	{
		otherId = otherId.Trim();
		otherUuid = otherUuid.Trim();
		DuckRec mine = p.Ducks.Find(x => x.Uuid == ownUuid);
		if (mine == null) { return refuse("alert", "找不到您選擇的鴨"); }
		if (otherId == p.Id) { return refuse("alert", "不能與自己生蛋"); }
		Player o = store.byId(otherId);
		DuckRec theirs = o == null ? null : o.Ducks.Find(x => x.Uuid == otherUuid);
		if (theirs == null) { return refuse("alert", "輸入資料錯誤"); }
		string why = breedProblem(mine, "您的鴨") ?? (o.Pending.ContainsKey(theirs.Uuid) ? "對方的鴨已經生過蛋，一生只可以生一次蛋" : breedProblem(theirs, "對方的鴨"));
		if (why != null) { return refuse("alert", why); }
		if (freeSlots(p) <= 0) { return refuse("alert", "您已經沒有位置了"); }
		if (freeSlots(o) <= 0) { return refuse("alert", "對方已經沒有位置了"); }
		EggRec mineEgg = newEgg(mine, theirs, o.Name);
		p.Eggs.Add(mineEgg);
		o.Pending[theirs.Uuid] = newEgg(theirs, mine, p.Name);
		mine.Laid = true;
		return "[data]" + ducks(p) + eggs(p) + "[newegg]" + mineEgg.record() + "[/newegg][/data]";
	}

	// incubate_reply;…;<own duck>, sent by the sender when it closes its code screen.
	// [spawn] is read as [0] egg texture and [8] partner name: tex;uuid;rarity;created;parent A;
	// parent B;sunlight;cloth;partner;nest;alpha.
	string incubateReply(Player p, string ownUuid)
	{
		EggRec e;
		if (!p.Pending.TryGetValue(ownUuid, out e)) { return "[data][spawn]fail[/spawn][/data]"; }
		p.Pending.Remove(ownUuid);
		DuckRec mine = p.Ducks.Find(x => x.Uuid == ownUuid);
		if (mine != null) { mine.Laid = true; }
		e.Created = nowText();
		p.Eggs.Add(e);
		string spawn = string.Join(";", new string[] { e.Tex, e.Uuid, e.Rarity.ToString(), e.Created, e.ParentA, e.ParentB, b(e.Sun), b(e.Cloth), e.Partner, e.Nest, e.Alpha.ToString() });
		return "[data]" + ducks(p) + eggs(p) + "[spawn]" + spawn + "[/spawn][/data]";
	}

	// egg_born;…;<egg uuid>;<clean alpha>. Good care (sunlight, a clean shell, a nest) keeps the
	// egg's stars; poor care may lose one.
	string eggBorn(Player p, string eggUuid, string alpha)
	{
		EggRec e = p.Eggs.Find(x => x.Uuid == eggUuid);
		if (e == null) { return refuse("alert", "找不到這隻鴨蛋"); }
		DateTime created;
		if (parseDate(e.Created, out created) && now() < created.AddMinutes(EGG_MINUTES).AddSeconds(-2))
		{
			return refuse("alert", "鴨蛋仲未孵化，請耐心等候");
		}
		int a;
		if (int.TryParse(alpha, out a)) { e.Alpha = a; }
		int nest = content.EggItemIds.IndexOf(e.Nest);
		int care = (e.Sun ? 1 : 0) + (e.Cloth && e.Alpha < 128 ? 1 : 0) + (nest == 2 ? 1 : nest == 3 ? 2 : 0);
		int stars = Math.Max(1, e.Rarity - (rng.Next(4) >= care ? 1 : 0));
		DuckType t = pick(stars, e.ParentA, e.ParentB);
		if (t == null) { return refuse("error", "遊戲資料不足"); }
		DuckRec d = newDuck(t);
		p.Eggs.Remove(e);
		p.Ducks.Add(d);
		string message = "恭喜！鴨蛋孵出了一隻" + t.Rare + "星鴨仔";
		return "[data]" + ducks(p) + eggs(p) + "[born]" + t.Rare + ";" + message + ";" + b(d.HabitA || d.HabitB) + "[/born][/data]";
	}

	// ---- rules ----

	int freeSlots(Player p)
	{
		int limit = Math.Min(HOLD_MAX, Math.Max(HOLD_MIN, HOLD_MIN + p.Items[0]));
		return limit - p.Ducks.Count - p.Eggs.Count - p.Pending.Count;
	}

	string breedProblem(DuckRec d, string who)
	{
		if (d.Laid) { return who + "已經生過蛋，一生只可以生一次蛋"; }
		if (d.Sick || d.Old || d.Dirty || d.Starve) { return who + "宜家無能為力，生唔到蛋"; }
		if (!grown(d)) { return who + "仲未長大，生唔到蛋"; }
		return null;
	}

	bool grown(DuckRec d)
	{
		DuckType t = content.duck(d.DuckId);
		DateTime created;
		if (t == null || !parseDate(d.Created, out created)) { return true; }
		double s = t.GrowTime.TotalSeconds;
		if (d.AntiGrown) { s *= 2; } else if (d.Hormone) { s /= 2; }
		return now() >= created.AddSeconds(s);
	}

	/// <summary>
	/// The skin, stars and weight the client shows for the duck (Duck.decideDisplayWhatInfo).
	/// </summary>
	void look(DuckRec d, out string skin, out int star, out int weight)
	{
		DuckType t = content.duck(d.DuckId);
		star = 0;
		if (d.Sick) { skin = "00005"; }
		else if (d.Old) { skin = "00072"; }
		else if (d.Dirty) { skin = "00006"; }
		else if (d.Starve) { skin = "00004"; }
		else if (d.Ordinary) { skin = "00001"; star = 1; }
		else
		{
			star = t != null ? t.Rare : 1;
			skin = grown(d) ? d.DuckId : "00001";
		}
		DuckType st = content.duck(skin);
		weight = st != null ? st.BaseWeight : 0;
		for (int i = 0; i < 16; i++)
		{
			weight += (int)(d.Food[i] * int.Parse(FOODS[i % 8][5]) * (float)(i >= 8 ? WEIGHT_MULT : 1));
		}
	}

	// As the client's MainPageUseSellShow.sellPriceCalculation.
	static int sellPrice(string skin, int weight, int star)
	{
		if (skin == "00005" || skin == "00004" || skin == "00006") { return PRICE_PROBLEM; }
		if (skin == "00072") { return PRICE_OLD; }
		float f = weight * (float.Parse(FACTOR_A, CultureInfo.InvariantCulture) + float.Parse(FACTOR_B, CultureInfo.InvariantCulture) * star);
		return (int)Math.Ceiling(f);
	}

	/// <summary>
	/// A random duck type of the given stars (or of any stars when none has them); half the time a
	/// parent's type when it has those stars.
	/// </summary>
	DuckType pick(int stars, string parentA, string parentB)
	{
		List<DuckType> c = content.Ducks.FindAll(d => !d.Special && d.Rare == stars);
		if (c.Count == 0) { c = content.Ducks.FindAll(d => !d.Special); }
		if (c.Count == 0) { return null; }
		List<DuckType> parents = c.FindAll(d => d.Id == parentA || d.Id == parentB);
		if (parents.Count > 0 && rng.Next(2) == 0) { return parents[rng.Next(parents.Count)]; }
		return c[rng.Next(c.Count)];
	}

	DuckRec newDuck(DuckType t)
	{
		DuckRec d = new DuckRec();
		d.Uuid = newUuid("ud_");
		d.DuckId = t.Id;
		d.Created = nowText();
		// About 3 in 10 ducks are picky: they eat only their habit foods.
		if (rng.Next(10) < 3)
		{
			d.HabitA = true;
			d.HabitB = rng.Next(2) == 0;
		}
		return d;
	}

	/// <summary>
	/// The egg's stars follow the two parents' stars, sometimes one more.
	/// </summary>
	EggRec newEgg(DuckRec own, DuckRec partner, string partnerName)
	{
		string skin;
		int sa, sb, w;
		look(own, out skin, out sa, out w);
		look(partner, out skin, out sb, out w);
		int r = Math.Min(5, Math.Max(1, (sa + sb + 1) / 2 + (rng.Next(3) == 0 ? 1 : 0)));
		EggRec e = new EggRec();
		e.Uuid = newUuid("ue_");
		e.Rarity = r;
		e.Tex = r.ToString("00000");
		e.Created = nowText();
		e.ParentA = own.DuckId;
		e.ParentB = partner.DuckId;
		e.Partner = partnerName;
		return e;
	}

	// ---- reply tags ----

	string sys()
	{
		return "[sys]" + string.Join(";", new string[] { nowText(), FEED_GAP.ToString(), HOLD_MIN.ToString(), HOLD_MAX.ToString(),
			SHIT_GAP.ToString(), SHIT_MAX.ToString(), EGG_MINUTES.ToString(), WEIGHT_MULT.ToString(), WEIGHT_PROBLEM.ToString(),
			WEIGHT_NORMAL.ToString(), OLD_TIME, FACTOR_A, FACTOR_B, PRICE_OLD.ToString(), PRICE_PROBLEM.ToString() }) + "[/sys]";
	}

	static string basic(Player p, int money, string passed)
	{
		return "[basic][userinfo]" + p.Name + ";" + money + ";" + p.TransferCode + ";" + p.Created + ";" + p.LastLogin + ";" + passed
			+ "[/userinfo][itemcount]" + string.Join(";", Array.ConvertAll(p.Items, x => x.ToString())) + "[/itemcount][/basic]";
	}

	static string list(string outer, string inner, IEnumerable<string> recs)
	{
		return "[" + outer + "]" + string.Join(SEP, recs.Select(r => "[" + inner + "]" + r + "[/" + inner + "]").ToArray()) + "[/" + outer + "]";
	}

	static string foods()
	{
		return list("foods", "food", FOODS.Select(f => string.Join(";", f)));
	}

	static string pools()
	{
		return list("pools", "pool", POOLS.Select(f => f[0] + ";" + f[1] + ";" + f[2] + ";" + f[3]));
	}

	static string ducks(Player p)
	{
		return list("ducks", "duck", p.Ducks.Select(d => d.record()));
	}

	static string eggs(Player p)
	{
		return list("eggs", "egg", p.Eggs.Select(e => e.record()));
	}

	static string srs(Player p)
	{
		return list("srs", "sr", p.Sales.Select(s => s.Product + ";" + s.Time + ";" + s.Weight + ";" + s.Price));
	}

	/// <summary>
	/// Money, ducks sold and atlas (distinct types sold) boards: [r100] the places around the
	/// player, [s100] the top 100; records "isMe;place;name;score" separated by '|', each wrapped.
	/// </summary>
	string rank(Player me)
	{
		return "[rank]" + board(me, "money", p => p.Money)
			+ board(me, "sell", p => p.Sales.Count)
			+ board(me, "collect", p => p.Sales.Select(s => s.Product).Distinct().Count()) + "[/rank]";
	}

	string board(Player me, string tag, Func<Player, long> score)
	{
		List<Player> order = store.Players.OrderByDescending(score).ThenBy(p => p.Id, StringComparer.Ordinal).ToList();
		int mine = order.IndexOf(me);
		int to = Math.Min(order.Count, Math.Max(0, mine - 4) + 10);
		int from = Math.Max(0, to - 10);
		return "[" + tag + "]" + places(order, from, to, me, score, "r100") + places(order, 0, Math.Min(100, order.Count), me, score, "s100") + "[/" + tag + "]";
	}

	static string places(List<Player> order, int from, int to, Player me, Func<Player, long> score, string tag)
	{
		List<string> r = new List<string>();
		for (int i = from; i < to; i++)
		{
			r.Add("[" + tag + "]" + b(order[i] == me) + ";" + (i + 1) + ";" + order[i].Name + ";" + score(order[i]) + "[/" + tag + "]");
		}
		return "[" + tag + "]" + string.Join("|", r.ToArray()) + "[/" + tag + "]";
	}

	string announcement()
	{
		List<string> a = new List<string> { "歡迎光臨！目前共有 " + store.Players.Count + " 位場主。" };
		Player seller = null;
		Sale last = null;
		foreach (Player p in store.Players)
		{
			foreach (Sale s in p.Sales)
			{
				if (last == null || string.CompareOrdinal(s.Time, last.Time) > 0) { last = s; seller = p; }
			}
		}
		if (last != null)
		{
			DuckType t = content.Ducks.Find(d => d.ProductUuid == last.Product);
			a.Add(seller.Name + " 最近以 $" + last.Price + " 賣出了" + (t != null ? t.Name : "一隻鴨") + "。");
		}
		return list("announcement", "announ", a);
	}

	// ---- helpers ----

	DateTime now()
	{
		return DateTime.Now + ClockOffset;
	}

	string nowText()
	{
		return now().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	static bool parseDate(string s, out DateTime d)
	{
		return DateTime.TryParseExact(s, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
	}

	static bool isDate(string s)
	{
		DateTime d;
		return s == "0000-00-00 00:00:00" || parseDate(s, out d);
	}

	static bool ints(string[] f, int count, out int[] values)
	{
		values = new int[count];
		if (f.Length != count) { return false; }
		for (int i = 0; i < count; i++)
		{
			if (!int.TryParse(f[i], out values[i])) { return false; }
		}
		return true;
	}

	string hex(int n)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < n; i++) { sb.Append("0123456789abcdef"[rng.Next(16)]); }
		return sb.ToString();
	}

	string code(int n)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < n; i++) { sb.Append("ABCDEFGHJKLMNPQRSTUVWXYZ23456789"[rng.Next(32)]); }
		return sb.ToString();
	}

	string newUuid(string prefix)
	{
		while (true)
		{
			string u = prefix + hex(14) + "." + rng.Next(100000000).ToString("00000000");
			bool used = store.Players.Any(p => p.Ducks.Any(d => d.Uuid == u) || p.Eggs.Any(e => e.Uuid == u) || p.Pending.Values.Any(e => e.Uuid == u));
			if (!used) { return u; }
		}
	}
}
