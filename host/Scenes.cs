// The game's three scenes as the engine host builds them: the named root objects with the game's
// components, their inspector fields filled (placeholders for scene content, the prefabs the code
// copies), and the children that the code walks by childCount. No game logic: the game's own code
// runs on these objects. Used by the host program and by the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>The address the Master object carries, e.g. "http://127.0.0.1:5123/".</summary>
	public static string ServerUrl;
	/// <summary>Board icons that NGUI copies when they are dragged (cloneOnDrag); other objects move.</summary>
	public static readonly List<GameObject> CloneOnDrag = new List<GameObject>();

	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Register(string serverUrl)
	{
		ServerUrl = serverUrl;
		Engine.RegisterScene(0, Build0);
		Engine.RegisterScene(1, Build1);
		Engine.RegisterScene(2, Build2);
	}

	/// <summary>Logo scene.</summary>
	public static void Build0()
	{
		Add<Master>(Root("Master")).ServerUrl = ServerUrl;

		var soomla = Engine.Prefab("SDK_Soomla");
		Add<Sdk_Soomla_PurchaseProcess>(soomla);
		Add<SdkMaster>(Root("SdkMaster")).SDK_Soomla = soomla;

		var flow = Root("GameFlowControl");
		var start = Add<StartUseMainFlow>(flow);
		start.SELogo1 = Child(flow, "SELogo1").AddComponent<AudioSource>();
		start.SELogo2 = Child(flow, "SELogo2").AddComponent<AudioSource>();

		var ui = Root("UI Root");
		Panel(ui, "CompanyLogo", true).GetComponent<UITexture>();
		done();
	}

	/// <summary>Login scene.</summary>
	public static void Build1()
	{
		var ui = Root("UI Root");
		var phm = pageHandleMaster();
		var flow = Root("GameFlowControl");
		var main = Add<LoginUseMainFlow>(flow);
		Add<LoginIEnumAction>(flow);
		Add<LoginRequestInterface>(flow);
		var dlc = Add<LoginUseCheckDLC>(flow);
		Add<LoginUseButtonAction>(flow);

		main.phm = phm;
		main.DataMasterGameObject = dataMasterPrefab();
		panels(main, ui, "BgPanel LogoPanel LoginPanel UpdatePanel InputPanel TransferPanel AcceptPanel");
		dlc.ProgressBar = Panel(main.UpdatePanel, "ProgressBar", true);
		done();
	}

	/// <summary>Farm scene.</summary>
	public static void Build2()
	{
		var ui = Root("UI Root");
		var phm = pageHandleMaster();
		var flow = Root("GameFlowControl");
		var m = Add<MainPageUseMainFlow>(flow);
		// Every component MainPageUseMainFlow.Start looks up on its own object.
		Add<MainPageIEnumAction>(flow);
		Add<MainPageRequestInterface>(flow);
		var bds = Add<MainPageUseBaseDataShow>(flow);
		Add<MainPageUseButtonAction>(flow);
		var os = Add<MainPageUseOtherShow>(flow);
		var rs = Add<MainPageUseRecordShow>(flow);
		var ss = Add<MainPageUseStockShow>(flow);
		Add<MainPageUseSellRecordShow>(flow);
		Add<MainPageUseRankShow>(flow);
		Add<MainPageUseDrawShow>(flow);
		Add<MainPageUseItemShopShow>(flow);
		Add<MainPageUseBuyCoinShow>(flow);
		var gus = Add<MainPageUseGotDuckShow>(flow);
		var incs = Add<MainPageUseIncubateShow>(flow);
		var atlas = Add<MainPageUseAtlasShow>(flow);
		Add<MainPageUseGrowingDuckDetailShow>(flow);
		Add<MainPageUseCentralProcess>(flow);
		var afs = Add<MainPageUseAskFoodShow>(flow);
		Add<MainPageUseAskUseItemShow>(flow);
		var sells = Add<MainPageUseSellShow>(flow);
		var adds = Add<MainPageUseAtlasDuckDetailShow>(flow);
		var eggps = Add<MainPageUseEggPanelShow>(flow);
		var isds = Add<MainPageUseIncubateSelectDuckShow>(flow);
		var ges = Add<MainPageUseGotEggShow>(flow);
		var anims = Add<MainPageUseAnimShow>(flow);
		Add<MainPageUseNoticePanelShow>(flow);
		Add<MainPageUseTutorialTextShow>(flow);
		Add<MainPageUseTutorialShow>(flow);
		Add<MainPageUseIncubateSendShow>(flow);
		Add<MainPageUseIncubateReceiveShow>(flow);
		Add<QrCodeGen>(flow);
		Add<QrCodeScan>(flow);

		m.phm = phm;
		m.DataMasterGameObject = dataMasterPrefab();
		// The ducks' wander area and the wider area a dragged duck is kept in, in the UI root's
		// pixels (640 x 1136), between the top bar and the boards, as the scene's inspector sets them.
		m.H_MovementRangeMin = -250; m.H_MovementRangeMax = 250; m.V_MovementRangeMin = -250; m.V_MovementRangeMax = 150;
		m.Drag_H_MovementRangeMin = -290; m.Drag_H_MovementRangeMax = 290; m.Drag_V_MovementRangeMin = -300; m.Drag_V_MovementRangeMax = 250;
		m.TextureBg1 = texture("bg");
		m.TextureBg2 = texture("bg1");
		m.TextureBg3 = texture("bg2");
		panels(m, ui, "BgPanel MaskPanel BasePanel OtherPanel AcceptPanel TransInfoPanel SellRecordPanel RankPanel AtlasPanel "
			+ "DrawPanel BuyItemPanel PurchasePanel GotDuckPanel QrCodeScanPanel QrCodeGenPanel MainPanel DuckDataPanel "
			+ "AskFoodPanel SellPanel DuckDetailPanel EggPanel IncubateSelectDuckPanel GotEggPanel SellAnimPanel NoticePanel "
			+ "TutorialPanel IncubateSendPanel IncubateReceivePanel");
		m.BasePanel.SetActive(true);
		// The ducks and droppings the game makes live here, looked up by name as Unity answers.
		m.DuckPanel = Child(ui, "DuckPanel");
		m.DuckPanel.SetActive(false);
		m.BlockPanel = Panel(m.BasePanel, "BlockPanel");
		m.BaseTopPanel = Panel(m.BasePanel, "TopPanel");
		m.BaseBottomPanel = Panel(m.BasePanel, "BottomPanel", true);

		// Main page boards: 8 food slots, the duck item slots 1-4, the egg slots, the UFO drop grid.
		var foods = rows(m.MainPanel, "FoodBoard", "FoodSlot", 8);
		for (int i = 0; i < 8; i++) dragIcon(foods[i], "Food_" + i);
		for (int n = 1; n <= 4; n++)
		{
			var slot = Panel(Find(m.MainPanel, "ItemBoard"), "ItemSlot_" + n, true);
			dragIcon(slot, "Item_" + n);
			Find(slot, "Label");
		}
		rows(m.MainPanel, "EggBoard/Grid", "Egg", 4, "Background");
		Find(m.MainPanel, "SellBoard/Grid").GetComponent<UIGrid>();

		// The list records the panels walk by childCount.
		var record = Panel(m.OtherPanel, "Record");
		record.GetComponent<UIButton>();
		Find(record, "Label").GetComponent<UILabel>();
		os.recordSeed = rs.recordSeed = ss.recordSeed = incs.recordSeed = record;
		Find(m.OtherPanel, "Scroll View/Grid").GetComponent<UIGrid>();
		var duckRecord = Panel(m.IncubateSelectDuckPanel, "DuckRecord");
		duckRecord.GetComponent<UIButton>();
		foreach (var part in new[] { "Label", "DescLabel", "StatusLabel" }) Find(duckRecord, part).GetComponent<UILabel>();
		Find(duckRecord, "Texture").GetComponent<UITexture>();
		isds.recordSeed = duckRecord;
		Find(m.IncubateSelectDuckPanel, "Scroll View/Grid").GetComponent<UIGrid>();
		rows(m.SellRecordPanel, "Scroll View/Grid", "RecordSprite", 5, "Label", "Texture");
		rows(m.BuyItemPanel, "Scroll View/Grid", "RecordSprite", 5, "Label", "DescLabel", "CostLabel", "Texture");
		rows(m.PurchasePanel, "Scroll View/Grid", "RecordSprite", 4, "Label", "TargetLabel");
		rows(m.DrawPanel, "Scroll View/Grid", "RecordSprite", 3, "Label", "DescLabel", "MoneyLabel");
		rows(m.AtlasPanel, "BgSprite", "Button", atlas.AvailableRecordQuan, "Background", "Label",
			"Star/StarSprite_0", "Star/StarSprite_1", "Star/StarSprite_2", "Star/StarSprite_3", "Star/StarSprite_4");
		atlas.basicTexture = texture("basic");
		rows(m.GotDuckPanel, "StarPanel", "StarSprite", 5);

		// Egg page: the egg item slots 5-8, the drop grid, the rub plane and the hatch animation.
		var eggItems = rows(m.EggPanel, "BottomPanel/ItemBoardPanel/ItemBoard", "EggItemSlot", 4);
		for (int k = 0; k < 4; k++)
		{
			dragIcon(eggItems[k], "Item_" + k);
			Find(eggItems[k], "StateLabel");
			Find(eggItems[k], "QuanLabel");
		}
		Find(m.EggPanel, "TableSprite/EggContainer/Grid").GetComponent<UIGrid>();
		var clean = Add<EggPanelCleanEffect>(Find(m.EggPanel, "TableSprite/EggContainer/DirtyPlane"));
		clean.gfc = m;
		clean.sourceTex = texture("egg_dirty_source");
		clean.destTex = texture("egg_dirty");
		eggps.DirtyTexture = texture("egg_dirty");
		eggps.EGG = Find(m.EggPanel, "TableSprite/EggAnimPanel").GetComponent<Animator>();

		Add<TutorialMaskCreator>(Find(m.TutorialPanel, "TutorialMask"));
		Find(m.TutorialPanel, "FingerPointer");

		// The UFO that takes a sold duck away.
		var ufo = Find(m.SellAnimPanel, "UFO");
		anims.UFO = ufo.GetComponent<Animator>();
		anims.UFOObj = ufo;
		anims.UFODuck = Find(ufo, "UFODuck");
		anims.DuckLastPic = Find(m.SellAnimPanel, "DuckLastPic");

		bds.DuckSeed = duckSeed();
		bds.ShitSeed = Engine.Prefab("ShitSeed", true);
		bds.ShitSeed.AddComponent<UIEventTrigger>();
		bds.ShitSeed.GetComponent<UITexture>();

		// The pop-up panels unlock their buttons when their scale tween ends.
		m.AskFoodPanel.GetComponent<TweenScale>().SetOnFinished(afs.unlock_click);
		m.DuckDetailPanel.GetComponent<TweenScale>().SetOnFinished(adds.unlock_click);
		m.GotDuckPanel.GetComponent<TweenScale>().SetOnFinished(gus.unlock_click);
		m.GotEggPanel.GetComponent<TweenScale>().SetOnFinished(ges.unlock_click);
		m.SellPanel.GetComponent<TweenScale>().SetOnFinished(sells.unlock_click);
		done();
	}

	// ---- scene content ----

	static PageHandleMaster pageHandleMaster()
	{
		var go = Root("PageHandleMaster");
		var phm = Add<PageHandleMaster>(go);
		panels(phm, go, "FadeCoverPanel FadeAlertPanel FadeMiddlePanel FadeBgPanel LoadPanel ErrorPanel AlertPanel ConfirmPanel");
		return phm;
	}

	static GameObject dataMasterPrefab()
	{
		var go = Engine.Prefab("DataMaster");
		Add<DataMaster>(go);
		return go;
	}

	/// <summary>A duck as GenDuck copies it: Spine body, voice, talk bubble and the grid that food and items are dropped in.</summary>
	static GameObject duckSeed()
	{
		var go = Engine.Prefab("DuckSeed", true);
		var ai = Add<MainPageUseDuckAI>(go);
		go.AddComponent<SkeletonAnimation>();
		go.AddComponent<UIPlaySound>();
		go.AddComponent<BoxCollider>();
		ai.grid = Child(go, "grid").AddComponent<UIGrid>();
		ai.TalkPic = Child(go, "TalkSprite");
		ai.TalkPic.AddComponent<UISprite>();
		ai.TalkPic.AddComponent<TweenAlpha>();
		ai.TalkLabel = Child(ai.TalkPic, "TalkLabel");
		ai.TalkLabel.AddComponent<UILabel>();
		return go;
	}

	/// <summary>A board slot's draggable icon: its first child, copied when dragged.</summary>
	static void dragIcon(GameObject slot, string name)
	{
		var icon = Panel(slot, name, true);
		icon.GetComponent<UITexture>();
		icon.GetComponent<BoxCollider>();
		CloneOnDrag.Add(icon);
	}

	/// <summary>count children prefix_0.. under panel/path, each with the named parts.</summary>
	static GameObject[] rows(GameObject panel, string path, string prefix, int count, params string[] parts)
	{
		var parent = Find(panel, path);
		var list = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			list[i] = Panel(parent, prefix + "_" + i, true);
			foreach (var p in parts) Find(list[i], p);
		}
		return list;
	}

	/// <summary>Fills the named GameObject fields of c with placeholder panels under parent, off until the game turns them on.</summary>
	static void panels(Component c, GameObject parent, string names)
	{
		foreach (var name in names.Split(' '))
			c.GetType().GetField(name).SetValue(c, Panel(parent, name));
	}

	// ---- helpers ----

	/// <summary>A root object of the scene; it wakes when the builder is done, after its fields are set.</summary>
	public static GameObject Root(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	static void done()
	{
		CloneOnDrag.RemoveAll(g => g == null);
		foreach (var go in roots) if (go != null) go.SetActive(true);
		roots.Clear();
	}

	/// <summary>A placeholder child standing for scene content.</summary>
	public static GameObject Panel(GameObject parent, string name, bool active = false)
	{
		var go = Engine.Placeholder(name, parent.transform);
		go.SetActive(active);
		return go;
	}

	/// <summary>A plain child object.</summary>
	public static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	/// <summary>The placeholder's descendant at path (made if missing).</summary>
	public static GameObject Find(GameObject go, string path) { return go.transform.Find(path).gameObject; }

	static Texture2D texture(string name) { return new Texture2D(16, 16) { name = name }; }

	/// <summary>Adds a game component with Unity's defaults for what the scene leaves empty: "" for
	/// strings, empty lists and arrays.</summary>
	public static T Add<T>(GameObject go) where T : Component
	{
		var c = go.AddComponent<T>();
		foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null || f.IsInitOnly) continue;
			Type t = f.FieldType;
			if (t == typeof(string)) f.SetValue(c, "");
			else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
		}
		return c;
	}
}
