using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player and game data shared by the scenes, on the "DataMaster" prefab object that the login
/// scene creates and keeps for the farm scene. The data objects exist from the start, so a scene
/// can read them before any DataMaster object has woken.
/// </summary>
public class DataMaster : MonoBehaviour {

	// Account, read from the saved [rg]ID;KEY[/rg] or given by register/transfer.
	public static string ID;
	public static string KEY;

	// Inner [data] text of the login reply, handled once by the farm scene and then set to null.
	public static string LoginServerDataFromLoginPage;
	// Player block of the local tmp save.
	public static string PlayerTmpData;
	// Award messages of the last reply, shown once.
	public static string[] AwardsData;
	// Coin packs: [2i] price, [2i+1] coins.
	public static string[] IapPriceData;

	public static PlayerData PlayerData = new PlayerData();
	public static DuckBasicDataList DuckBasicDetail = new DuckBasicDataList();
	public static DuckTmpDataList DuckTmpData = new DuckTmpDataList();
	public static DuckAudioDataList DuckAudioData = new DuckAudioDataList();

	// Read by the debug view only.
	public static List<string> TmpBuyItemList = new List<string>();
	public static List<string> TmpEatFeedList = new List<string>();

	// [sys] of the reply: server time (yyyy-MM-dd HH:mm:ss) and server time minus local time.
	public static string SYS_TIME;
	public static TimeSpan SYS_TIME_DIFF = TimeSpan.Zero;
	public static int FEED_TIME_HOUR_GAP;
	public static int DUCK_CAN_HOLD_SPACE_MIN;
	public static int DUCK_CAN_HOLD_SPACE_MAX;
	public static int DUCK_SHIT_GEN_HOUR_GAP;
	public static int DUCK_SHIT_MAX_QUAN;
	public static int EGG_INCUBATE_REQUIRE_MINUTE;
	public static int WEIGHT_MULTIPLE_WHEN_USED_ITEM;
	public static int WEIGHT_OF_PROBLEM_DUCK;
	public static int WEIGHT_OF_NORMAL_DUCK;
	// H:mm:ss from grown to old.
	public static string DUCK_OLD_TIME;
	public static string SELL_PRICE_FACTOR_A;
	public static string SELL_PRICE_FACTOR_B;
	public static string SELL_PRICE_OF_OLD_DUCK;
	public static string SELL_PRICE_OF_OTHOR_PROBLEM_DUCK;

	// The food board holds 8 foods; a duck's food list has 8 normal and 8 pill slots.
	public const int FOOD_TOTAL_TYPE_COUNT = 8;

	void Awake() {
		// The login scene replaces any earlier DataMaster with a fresh copy, which starts from
		// empty data; the account and the settings are read again after it.
		PlayerData = new PlayerData();
		DuckBasicDetail = new DuckBasicDataList();
		DuckTmpData = new DuckTmpDataList();
		DuckAudioData = new DuckAudioDataList();
		TmpBuyItemList = new List<string>();
		TmpEatFeedList = new List<string>();
		DontDestroyOnLoad(gameObject);
	}
}
