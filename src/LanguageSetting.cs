/*
 * Holds the game's interface and dialogue text in a shared static Hashtable and serves it by
 * string key. getSetting, or the instance constructor, fills the field lang with a freshly built
 * table from langZH or langCN, chosen by Master.IS_CN_VERSION. getString then looks keys up in
 * whichever table was assigned last. One of those must run before getString, because lang starts
 * null. Each builder creates a new Hashtable on every call, so assigning lang again replaces the
 * old table rather than merging into it.
 */
using System.Collections;
using UnityEngine;
using System;

/// <summary>
/// All data lives in the static field lang, so every instance and every static call share one
/// table. The class keeps no per-instance state; creating an instance matters only for what the
/// constructor does to lang.
/// </summary>
public class LanguageSetting 
{
	//初始化....
	public static Hashtable lang;

	//開始初始化~

	public LanguageSetting()
	{
		// Each new instance overwrites the shared lang with a newly built traditional-Chinese
		// table and never reads Master.IS_CN_VERSION. If an instance is created after getSetting
		// chose langCN, every later getString lookup goes back to the langZH entries.
		lang = LanguageSetting.langZH ();
	}

	/// <summary>
	/// Installs the table for the whole program. The flag is read at call time, so calling again
	/// after the flag changes swaps in the other table. Calling twice with the same flag rebuilds
	/// an equal table from scratch.
	/// </summary>
	public static void getSetting()
	{
		//靜態函數~

		if(!Master.IS_CN_VERSION)
		{
			// When the flag is false, the traditional-Chinese builder runs and adds every entry
			// below to a new table. The table lang pointed to before is dropped, not merged.
			lang = LanguageSetting.langZH ();
		}
		else
		{
			// When the flag is true, lang becomes whatever langCN returns. getString then resolves
			// keys against that table alone and does not fall back to the langZH entries.
			lang = LanguageSetting.langCN ();
		}
	}

	/*
	-----
	資料繫
	*/

	public static string getString(string key)
	{
		//遺失文字查詢~
				
		if (lang.Contains (key)) {
			// Every value added by the builders is a string literal, so ToString returns the
			// stored text unchanged. lang must already be assigned here, otherwise lang.Contains
			// throws NullReferenceException. A null key makes Hashtable.Contains throw
			// ArgumentNullException before this line runs.
			return lang [key].ToString ();
		} else {
			// An unknown key yields string.Empty instead of throwing, so a caller cannot tell an
			// absent key from a stored empty value. Under langZH, getString("DATE_DAY") gives "天",
			// while getString("DATE_WEEK") gives "".
			return string.Empty;
		}
	}

	/*
	---
	分割線
	---*/ 


	//繁體中文

	public static Hashtable langZH()
	{
		
		// Each call creates a new table, so a caller can call langZH to get an independent copy.
		// Hashtable.Add throws ArgumentException on a repeated key, so every key added below must
		// be unique or the whole build fails before the table is returned.
		Hashtable table = new Hashtable ();

		//初始化資料繫....
		table.Add("DUCK_WEIGHT_UNIT" , "g");
		// The units are bare symbols or short words with no number attached. "HKD " carries its
		// own trailing space, so an amount appended right after it is already separated.
		table.Add("DUCK_MONEY_UNIT"    , "$");
		table.Add("DUCK_MONEY_UNIT_TEXT"	,	"金錢");
		table.Add("DUCK_UNIT_TEXT"	,"隻");
		table.Add("DUCK_MONEY_HKD_UNIT" , "HKD ");

		// The DATE_ entries are single unit words, one per unit from year down to second, and hold
		// no digits. Any duration text has to put its numbers in front of them outside this table.
		table.Add("DATE_YEAR"		,	"年");
		table.Add("DATE_MONTH"		,	"月");
		table.Add("DATE_DAY"		,	"天");
		table.Add("DATE_HOUR"		,	"小時");
		table.Add("DATE_MINUTE"		,	"分鐘");
		table.Add("DATE_SECOND"		,	"秒");

		table.Add("FUNC_NOT_OPEN" , "快將開放");

		//公用對話框~
		table.Add("confirm_panel_confirm_btn_text" , "確定");
		table.Add("confirm_panel_cancel_btn_text" , "取消");

		//一般連線
		table.Add("error_cant_connent" , "無法連結伺服器");
		table.Add("error_no_master" , "無法讀取玩家資料");

		//Update
		table.Add("login_update_updateing_label"	,	"更新資料中…");
		table.Add("login_update_vaildating_label"	,	"資料對比中…");
		table.Add("login_update_gettingfile"		,	"讀取資料中…");
		// This key and the one above hold identical text. Values may repeat freely; only keys must
		// differ for Add to succeed.
		table.Add("login_update_connecting"		,	"讀取資料中…");
		table.Add("login_update_404"				,	"伺服器沒有回應，請重試");
		table.Add("login_update_comparing"			,	"對比及更新資料中");
		table.Add("login_update_404_specific"		,	"檔案可能暫時無法下載，請重試");
		table.Add("login_update_finish"				,	"完成");


		//註冊成功
		table.Add("login_reg_success"			,	"註冊成功");

		table.Add("login_dlc_no_wifi_asking","檢測到您當前WIFI還未打開或連接，是否繼續下載？");

		//轉移
		table.Add ("login_transfer_input_null"           ,"無俾資料點做轉移呢？");

		table.Add("login_transfer_title" , "資料轉移");
		table.Add("login_transfer_default_input_id" ,"請輸入要易手的ID");
		table.Add("login_transfer_default_input_code" , "請輸入轉移密碼");
		table.Add("login_transfer_back_btn_text" , "返回");
		table.Add("login_transfer_confirm_btn_text" , "確定");
		table.Add("login_transfer_success"	,"資料轉移成功");
		// The warning is stored as one long value with no \n in it, so where it breaks into lines
		// is decided by whatever displays it.
		table.Add("login_transfer_warning_text" , "請謹記，一旦使用了資料轉移功能，其他手機將會無法繼續使用此帳號！另外承繼過來的帳號會覆蓋手機現有的帳號！使用前請先準備好！");
		table.Add("login_transfer_submit_confirm_text" , "您是否確定要進行轉移資料？");

		//條款
		table.Add("login_accept_title" , "使用條款");
		table.Add("login_accept_agree" , "同意");
		table.Add("login_accept_disagree" , "不同意");

		//註冊
		table.Add("login_reg_title"                   ,	"開鴨場");
		table.Add("login_reg_go_transfer_btn_text"    ,	"易手");
		table.Add("login_reg_confirm_btn_text"        ,	"開場");
		table.Add("login_reg_default_input_name"      ,	"請輸入10個字元內名稱");
		// The \n escape becomes a real newline in the stored string, so this value spans two lines
		// wherever it is shown as returned.
		table.Add("login_reg_desc_text"               ,	"您好，歡迎來到Tama Duck\n開鴨場前請先輸入名稱，場主您叫咩名呢?");
		table.Add("login_reg_input_null"              ,	"您叫無名氏咩？");

		//Soomla~
		table.Add ("soomla_payment_cancel" , "購買取消");

		//Main Page
		table.Add ("main_page_other_page_btn_notice" , "最新資訊");
		table.Add ("main_page_other_page_btn_info" , "說明");
		table.Add ("main_page_other_page_btn_sound" , "聲音");
		table.Add ("main_page_other_page_btn_accept_page" , "使用條款");
		table.Add ("main_page_other_page_btn_transfer_detail" , "易手資料");
		table.Add ("main_page_other_page_btn_transfer_process" , "資料轉移");
		table.Add ("main_page_other_page_btn_exit" , "離開遊戲");

		//離開遊戲訊息

		table.Add("main_page_other_page_btn_exit_confirm_text"										,	"您是否確定要離開遊戲？");

		//聲音開/關btn
		table.Add("setting_sound_toggle_on","開");
		// The on and off labels are separate keys, so a caller picks one by state rather than
		// formatting a single value.
		table.Add("setting_sound_toggle_off","關");


		// The value starts with a possessive particle and contains no name, so it reads as a full
		// label only after a name is placed in front of it.
		table.Add ("main_page_main_page_show_owner_text" , "的鴨場");

		table.Add ("main_page_record_page_btn_atlas" , "圖鑑");
		table.Add ("main_page_record_page_btn_sell_record" , "出貨歷史");
		//場舖排名btn
		table.Add("main_page_record_page_btn_rank_1","場主排名");
		//出賣排名btn
		table.Add("main_page_record_page_btn_rank_2","出賣排名");
		//圖鑑排名
		table.Add("main_page_record_page_btn_rank_3","圖鑑排名");




		table.Add("main_page_transinfo_page_title","易手資料");
		table.Add("main_page_transinfo_page_warning_text" , "如需把現有資料轉移到另一部手機，請您記下以下兩組號碼，並在另一部手機於登入畫面按[易手]或主頁面的「資料轉移」填上以下兩組號碼:");
		table.Add("main_page_transinfo_page_id_text" , "ID:");
		// Both labels end in a colon with nothing after it; the ID and password values themselves
		// are not part of this table.
		table.Add("main_page_transinfo_page_pw_text" , "轉移密碼:");


		//onsell

		table.Add("main_page_sell_record_page_title" , "出貨歷史");
		table.Add ("main_page_sell_record_page_no_record" , "您暫時沒有出貨歷史");

		table.Add("main_page_stock_page_btn_buy_duck" , "購買鴨仔");
		table.Add("main_page_stock_page_btn_buy_coin",	"外匯交易");
		table.Add("main_page_stock_page_btn_buy_item",	"購買設備");
		table.Add ("main_page_stock_page_btn_multiplication" , "生蛋繁殖");

		table.Add("main_page_item_shop_page_title" , "購買設備");
		table.Add("main_page_item_shop_page_category_0_title" , "鴨仔用");
		table.Add("main_page_item_shop_page_category_1_title" , "生蛋用");

		table.Add("main_page_item_shop_alert_not_enough_money" , "金錢不足，無法購買");
		// This _begin_text/_end_text pair holds sentence fragments without any placeholder, so a
		// count has to be placed between the two values by the caller.
		table.Add("main_page_item_shop_confirm_ask_firm_curr_quan_begin_text" , "您現在擁有");
		table.Add("main_page_item_shop_confirm_ask_firm_curr_quan_end_text" , "件同類物件");

		table.Add("main_page_item_shop_confirm_ask_begin_text" , "要使用");
		// Same pattern as the begin/end pair above: this value closes a question whose middle part
		// does not come from this table.
		table.Add("main_page_item_shop_confirm_ask_end_text" , "購買嗎？");
		table.Add("main_page_item_shop_buy_success_text" , "多謝惠顧");

		table.Add("main_page_item_shop_special_add_duck_space_reach_max" , "養鴨數量已達上限");

		table.Add("main_page_purchase_page_title" , "外匯交易");
		table.Add("main_page_purchase_page_desc_text" , "購買遊戲幣");

		//排名
		table.Add("main_page_rank_page_your_rank_btn_text" , "您的排行");
		table.Add("main_page_rank_page_top_100_btn_text" , "頭100位");

		table.Add("main_page_rank_page_rank_text_before" , "第");
		// The before and after fragments wrap a rank number. Joining "第", the number 5 and "名"
		// gives "第5名".
		table.Add("main_page_rank_page_rank_text_after" , "名");
		table.Add("main_page_rank_page_footer_text_top_100" , "頭100位嘅排名");
		table.Add("main_page_rank_page_unknown_rank_text" , "嘅排名");
		// The header labels are indexed 0 to 5, and the runs of spaces are part of each value.
		// Indices 0 and 1, 2 and 3, and 4 and 5 hold identical text, so a caller indexing by pairs
		// gets the same header within each pair.
		table.Add("main_page_rank_page_header_label_text_0" , "名次            玩家         總收入($)");
		table.Add("main_page_rank_page_header_label_text_1" , "名次            玩家         總收入($)");
		table.Add("main_page_rank_page_header_label_text_2" , "名次            玩家          頭數");
		table.Add("main_page_rank_page_header_label_text_3" , "名次            玩家          頭數");
		table.Add("main_page_rank_page_header_label_text_4" , "名次            玩家         收藏量");
		table.Add("main_page_rank_page_header_label_text_5" , "名次            玩家         收藏量");



		//buycoin~
		table.Add("main_page_buy_coin_cost_1_from"		,	"8");
		// The buy-coin entries are stored as text, not numbers. getString returns "2000" here as a
		// string, so any arithmetic on these values needs parsing first. Keys run from _1 to _4,
		// each with _from and _to.
		table.Add("main_page_buy_coin_cost_1_to"		,	"2000");
		table.Add("main_page_buy_coin_cost_2_from"		,	"38");
		table.Add("main_page_buy_coin_cost_2_to"		,	"12000");
		table.Add("main_page_buy_coin_cost_3_from"		,	"178");
		table.Add("main_page_buy_coin_cost_3_to"		,	"60000");
		table.Add("main_page_buy_coin_cost_4_from"		,	"448");
		table.Add("main_page_buy_coin_cost_4_to"		,	"200000");

		table.Add("main_page_draw_page_money_need_text" , "需要");
		table.Add("main_page_draw_page_alert_not_enough_money" , "金錢不足，無法購買");
		table.Add("main_page_draw_page_alert_not_enough_space" , "可養鴨仔數目已達上限，無法購買");
		table.Add("main_page_draw_page_duck_with_no_habit" , "無偏好");
		table.Add("main_page_draw_page_duck_with_habit" , "有偏食");

		table.Add("main_page_got_duck_page_got_msg_title_text" , "獲得鴨仔");
		table.Add("main_page_got_duck_page_got_back_btn_text" , "返回");

		table.Add("main_page_got_duck_page_got_msg_begin_text" , "您從");
		// Another begin/end pair with no placeholder; whatever the value was obtained from has to
		// be joined between the two fragments.
		table.Add("main_page_got_duck_page_got_msg_end_text" , "中獲得的鴨為");



		table.Add("main_page_incubate_gen_qr_tilte_text" , "發訊方");
		table.Add("main_page_incubate_scan_qr_tilte_text" , "受訊方");
		table.Add("main_page_incubate_back_title_text" , "取消");

		//生蛋QR code發播者
		table.Add("main_page_qr_code_gen_panel_title_text" , "生蛋");
		table.Add("main_page_qr_code_gen_panel_player_pos_with_genocde_text" , "發訊方");
		table.Add("main_page_qr_code_gen_panel_desc_text" , "您可邀請另一位玩家打開遊戲內的「受訊方」及掃瞄此QR碼，並在對方收到關閉此視窗的指示後，方可按「返回」並開始進行生蛋動作。");
		table.Add("main_page_qr_code_gen_panel_back_btn_text" , "返回");
		// The question text contains no \n, so the whole confirmation is one value, and a short
		// ASCII question mark appears mid-string as typed.
		table.Add("main_page_qr_code_gen_panel_back_ask_confirm_text" , "您確定要離開? 如另一位玩家掃瞄過此QR碼, 請等待對方收到關閉此視窗的指示後方可離開去完成整個生蛋過程!");

		//scan qr code
		table.Add("main_page_qr_code_scan_panel_title_text" , "生蛋");
		table.Add("main_page_qr_code_scan_panel_player_pos_text" , "受訊方");
		table.Add("main_page_qr_code_scan_panel_desc_text" , "將發訊者的QR碼對準畫面後始會進行生蛋動作");

		table.Add("main_page_qr_code_scan_panel_vaildate_fail_text" , "無效的QR CODE");
		// The bracketed markers and the \n are stored verbatim. getString neither strips nor
		// interprets them, so they count toward the raw string length.
		table.Add("main_page_qr_code_scan_panel_spawn_egg_success" , "成功[s]交配[/s]生蛋！\n現在可以請「發訊方」按「返回」關閉QR碼界面");


		//feed board
		table.Add("main_page_feed_board_not_enough_food_info_alert_text" , "食糧資料不足");

		//Panel      Ask   Feed
		table.Add("main_page_ask_food_panel_title_text" , "餵食");
		table.Add("main_page_ask_food_panel_tips_text" , "您確定要餵佢食?");
		table.Add("main_page_ask_food_panel_ask_confirm_text" , "是");
		table.Add("main_page_ask_food_panel_ask_deny_text" , "否");
		// The bracketed headings are separated by \n\n, which puts a blank line between them. The
		// value holds only headings, with no data after them.
		table.Add("main_page_ask_food_panel_desc_text" , "【名稱】\n\n【價格】\n\n【簡介】");

		table.Add("main_page_ask_food_panel_not_enough_money_text" , "無錢學人餵鴨!?");
		table.Add("main_page_ask_food_panel_not_hungry_text" , "唔肚餓呀");

		//Panel      Ask   Sell
		table.Add("main_page_ask_sell_panel_title_text" , "賣鴨");
		table.Add("main_page_ask_sell_panel_tips_text" , "您確定要賣鴨嗎?");
		table.Add("main_page_ask_sell_panel_ask_confirm_text" , "確定");
		table.Add("main_page_ask_sell_panel_ask_deny_text" , "取消");
		table.Add("main_page_ask_sell_panel_desc_text" , "【名稱】\n【淨重】\n【售價】");


		//Growing Detail
		table.Add("main_page_growing_duck_detail_panel_feed_message_90_0" , "飽到一個點");
		table.Add("main_page_growing_duck_detail_panel_feed_message_90_1" , "好飽呀");
		table.Add("main_page_growing_duck_detail_panel_feed_message_90_2" , "頂胃呀頂你");
		table.Add("main_page_growing_duck_detail_panel_feed_message_0_0" , "好肚餓");
		table.Add("main_page_growing_duck_detail_panel_feed_message_0_1" , "好餓呀，同朕上菜");
		table.Add("main_page_growing_duck_detail_panel_feed_message_0_2" , "食得飯未呀?");
		table.Add("main_page_growing_duck_detail_panel_feed_message_50_0" , "仲飽緊");
		table.Add("main_page_growing_duck_detail_panel_feed_message_50_1" , "仲飽緊");
		table.Add("main_page_growing_duck_detail_panel_feed_message_50_2" , "仲飽緊");
		table.Add("main_page_growing_duck_detail_panel_has_incubated" , "蛋已生");
		table.Add("main_page_growing_duck_detail_panel_not_incubated" , "未生蛋");
		// Four bracketed headings separated by single \n characters, with no blank lines between
		// them, unlike the ask-food description.
		table.Add("main_page_growing_duck_detail_panel_title_desc_text" , "【成長時間】\n【現時體重】\n【生蛋】\n【飲食】");
		table.Add("main_page_growing_duck_detail_panel_feed_habit_super" , "超級偏食");
		table.Add("main_page_growing_duck_detail_panel_feed_habit_normal" , "唔係咩都食");
		table.Add("main_page_growing_duck_detail_panel_feed_habit_none" , "咩都食");


		// Same single-\n layout as the growing-detail headings, with four lines and no values
		// after them.
		table.Add("main_page_atlas_duck_detail_panel_title_desc_text" , "【成長時間】\n【已出賣數】\n【最高售價】\n【最高重量】");

		//item
		table.Add("main_page_ask_use_item_panel_check_duplicate_true_vaccine" , "打左針仲打!?");
		table.Add("main_page_ask_use_item_panel_check_duplicate_true_add_weight_phill" , "食過啦，仲食!?");
		table.Add("main_page_ask_use_item_panel_check_duplicate_true_anti_grown" , "打左針仲打!?");
		// Three of the four duplicate-use messages above hold identical text; only the key
		// distinguishes which item the check concerns.
		table.Add("main_page_ask_use_item_panel_check_duplicate_true_hormone" , "打左針仲打!?");


		table.Add("main_page_atlas_panel_title_text" , "圖鑑");
		table.Add("main_page_atlas_panel_collecting_process_text" , "完成");

		table.Add("main_page_egg_panel_item_used_text" , "已使用");
		table.Add("main_page_egg_panel_other_player_name_begin_text" , "與");
		table.Add("main_page_egg_panel_other_player_name_end_text" , "生下的蛋");
		//消息 - -

		table.Add("main_page_egg_panel_use_item_but_not_enough_text" , "您並沒有持有該道具");
		table.Add("main_page_egg_panel_use_item_item_used_text" , "此蛋已經使用了該道具");
		table.Add("main_page_egg_panel_asking_use_item_text" , "您是否要使用");
		table.Add("main_page_egg_panel_asking_use_nest_text" , "如一旦使用此巢，將無法更變使用");
		table.Add("main_page_egg_panel_time_counter_label_text" , "預計孵蛋時間:");

		// The tips are numbered _0 to _6, seven contiguous entries. A loop counting up from 0 gets
		// text through 6, and getString returns "" at 7.
		table.Add("main_page_egg_panel_tips_text_0" , "請悉心照料鴨蛋直至鴨蛋孵出");
		table.Add("main_page_egg_panel_tips_text_1" , "您可以在設備商店購買道具");
		table.Add("main_page_egg_panel_tips_text_2" , "使用道具可增加孵出目標星數鴨的機率");
		table.Add("main_page_egg_panel_tips_text_3" , "另外，剛生成的鴨蛋是非常骯髒的");
		table.Add("main_page_egg_panel_tips_text_4" , "如您已對鴨蛋使用了百潔布");
		table.Add("main_page_egg_panel_tips_text_5" , "您便可以輕滑屏幕幫鴨蛋清潔");
		table.Add("main_page_egg_panel_tips_text_6" , "鴨蛋愈清潔愈可以孵出目標星數鴨");

		table.Add("main_page_incubate_select_duck_panel_title_text" , "生蛋繁殖");
		table.Add("main_page_incubate_select_duck_panel_desc_text" , "請選擇一隻需要繁殖及已成長的鴨");

		table.Add("main_page_incubate_select_duck_panel_no_any_duck_text" , "您的鴨場一隻鴨都沒有喔!");
		table.Add("main_page_incubate_select_duck_panel_no_more_space_text" , "您已經沒有位置了! \n您可以增加位置或進行賣鴨騰出空位後再試一次");

		table.Add("main_page_incubate_select_duck_panel_requesting_problem_ducks_text" , "呢隻鴨宜家無能為力啦~揀過第二隻啦");
		table.Add("main_page_incubate_select_duck_panel_duck_has_been_incubated_text" , "好遺憾...呢度嘅鴨一生只可以生一次蛋");
		table.Add("main_page_incubate_select_duck_panel_grow_pass_time_text" , "已成長");
		table.Add("main_page_incubate_select_duck_panel_requesting_child_ducks_text" , "佢仲未長大, 生唔到");
		// The status values wrap their words in bracketed tags that are stored as-is. Each tag is
		// part of the string that getString returns.
		table.Add("main_page_incubate_select_duck_panel_status_problem_ducks_text" , "[ff0000]無能為力[-]");
		table.Add("main_page_incubate_select_duck_panel_status_can_text" , "[265F00]可選擇[-]");
		table.Add("main_page_incubate_select_duck_panel_status_cant_text" , "[ff0000]已生蛋[-]");
		table.Add("main_page_incubate_select_duck_panel_status_is_child_text" , "[ff0000]未成年[-]");



		//Got egg

		table.Add("main_page_got_egg_page_title_text" , "獲得鴨蛋");
		table.Add("main_page_got_egg_page_back_btn_text" , "好的");
		table.Add("main_page_got_egg_page_tips_text" , "請在短時間內, 在鴨場按鴨蛋, 護理好它吧!");
		table.Add("main_page_got_egg_page_desc_begin_text" , "與");
		table.Add("main_page_got_egg_page_desc_end_text" , "生下的");

		//蛋 - - 同時使用
		table.Add("main_page_ask_use_item_panel_check_duplicate_true_Antigrown_NoHormone" , "打左抗衰老\n唔打得激素啦");

		//蛋 - - 同時使用
		table.Add("main_page_ask_use_item_panel_check_duplicate_true_Hormone_NoAntigrown" , "已經打左激素\n唔打得抗衰老");

		//notice board
		table.Add("main_page_notice_panel_notice_title_text" , "最新資訊");
		table.Add("main_page_notice_panel_info_title_text" , "說明");
		table.Add("main_page_notice_panel_no_text" , "暫時未有，請得閒再留意下");


		//new Nest
		table.Add("main_page_new_qrcode_gen_pw1_text"                               , "對方ID");
		table.Add("main_page_new_qrcode_gen_pw2_text"                               , "密碼");
		table.Add("main_page_new_qrcode_gen_panel_desc_text"                        , "您可邀請另一位玩家打開遊戲內的「受訊方」及輸入以下兩項密碼，並在對方收到關閉此視窗的指示後，方可按「返回」並開始進行生蛋動作。");
		table.Add("main_page_new_qrcode_gen_panel_back_ask_confirm_text"            , "您確定要離開? 如另一位玩家正輸入資料, 請等待對方收到關閉此視窗的指示後方可離開去完成整個生蛋過程!");
		table.Add("main_page_new_qrcode_scan_panel_desc_text"                       , "請輸入「發訊方」的兩項密碼然後按確定始會進行生蛋動作。");
		table.Add("main_page_new_qrcode_scan_panel_id_input_text"                   , "請輸入對方的ID" );
		table.Add("main_page_new_qrcode_scan_panel_pw_input_text"                   , "請輸入生蛋密碼" );
		table.Add("main_page_new_qrcode_scan_panel_back_btn_text"                   , "返回" );
		table.Add("main_page_new_qrcode_scan_panel_confirm_btn_text"                , "確定" );
		table.Add("main_page_new_qrcode_scan_panel_input_error_text"                , "輸入資料錯誤" );
		table.Add("main_page_new_qrcode_scan_panel_input_error_self_text"           , "不能與自己生蛋" );



		//duck said~
		table.Add("What_does_the_duck_say_item1_0"+ "" 		, "打左呢支針 咁就保你一世無休啦");
		table.Add("What_does_the_duck_say_item2_0"+ "" 		, "食粒肥仔丹 今鋪仲唔變肥仔Duck?");
		table.Add("What_does_the_duck_say_item3_0"+ "" 		, "打一支就延年益壽 今次仲唔升仙!?");
		table.Add("What_does_the_duck_say_item4_0"+ "" 		, "我覺得我的小宇宙係度爆發緊…\n開始有D餓");

		// The groups differ in size. Hungry and Full each run 0 to 2, while Shit runs 0 to 3, so a
		// random index has to be bounded per group to avoid getting "".
		table.Add("What_does_the_duck_say_Hungry_0"+ "" 		, "食得飯未呀...\n好肚餓呀!");
		table.Add("What_does_the_duck_say_Hungry_1"+ "" 		, "人黎呀~~~\n餵我食野呀");
		table.Add("What_does_the_duck_say_Hungry_2"+ "" 		, "仲未開得飯?\n想餓親我呀?");
		table.Add("What_does_the_duck_say_Full_0"+ "" 			, "食飽飽\n做下運動先");
		table.Add("What_does_the_duck_say_Full_1"+ "" 			, "飯氣攻心\n有D眼訓");
		table.Add("What_does_the_duck_say_Full_2"+ "" 			, "飽到喊!\n爽YY~~");
		table.Add("What_does_the_duck_say_Shit_0"+ "" 			, "人黎呀~~~\n執屎呀!!");
		table.Add("What_does_the_duck_say_Shit_1"+ "" 			, "唔好推呀!!\n成地都係屎呀");
		table.Add("What_does_the_duck_say_Shit_2"+ "" 			, "望咩呀望?\n仲唔執屎?");
		table.Add("What_does_the_duck_say_Shit_3"+ "" 			, "好臭呀~~~\n救命呀");

		// The Normal group runs 0 to 29 with no gaps, which makes thirty entries. The blank line
		// in the source does not affect the keys.
		table.Add("What_does_the_duck_say_Normal_0"+ "" 		, "行行企企~\n食飯幾味~");
		table.Add("What_does_the_duck_say_Normal_1"+ "" 		, "生為香港Duck\n做咩都要得");
		table.Add("What_does_the_duck_say_Normal_2"+ "" 		, "鴨~~~\n我是一隻鴨~");
		table.Add("What_does_the_duck_say_Normal_3"+ "" 		, "What does the duck say?");
		table.Add("What_does_the_duck_say_Normal_4"+ "" 		, "呱~呱~呱呱\n呱呱呱!");
		

		table.Add("What_does_the_duck_say_Normal_5"+ "" 		, "不要迷戀鴨 鴨只是個傳說");
		table.Add("What_does_the_duck_say_Normal_6"+ "" 		, "老老實實\n實食谷實");
		table.Add("What_does_the_duck_say_Normal_7"+ "" 		, "谷實六隻，雞呢就兩茶匙，仲有d鴨茅添");
		table.Add("What_does_the_duck_say_Normal_8"+ "" 		, "搵食啫 犯法啊 我想架?");
		table.Add("What_does_the_duck_say_Normal_9"+ "" 		, "得同唔得之間有好大空間");
		table.Add("What_does_the_duck_say_Normal_10"+ "" 		, "不如High Tea囉？");
		table.Add("What_does_the_duck_say_Normal_11"+ "" 		, "我來自Duck城");
		table.Add("What_does_the_duck_say_Normal_12"+ "" 		, "it don't work,I don't know why");
		table.Add("What_does_the_duck_say_Normal_13"+ "" 		, "真係好離譜囉");
		table.Add("What_does_the_duck_say_Normal_14"+ "" 		, "當人人愛爭鮮");
		table.Add("What_does_the_duck_say_Normal_15"+ "" 		, "林友德你好野");
		table.Add("What_does_the_duck_say_Normal_16"+ "" 		, "不要鴨頭 鴨頭會掉下來");
		table.Add("What_does_the_duck_say_Normal_17"+ "" 		, "冷靜d 有事慢慢講");
		table.Add("What_does_the_duck_say_Normal_18"+ "" 		, "What are you wait課?");
		table.Add("What_does_the_duck_say_Normal_19"+ "" 		, "機會黎啦飛雲");
		table.Add("What_does_the_duck_say_Normal_20"+ "" 		, "你不是還有鴨鴨咩?");
		table.Add("What_does_the_duck_say_Normal_21"+ "" 		, "鴨既一生 就係要搵個肯挨谷實既鴨鴨");
		table.Add("What_does_the_duck_say_Normal_22"+ "" 		, "你講大話");
		table.Add("What_does_the_duck_say_Normal_23"+ "" 		, "你呃人");
		table.Add("What_does_the_duck_say_Normal_24"+ "" 		, "只要有心 人人都可以成為鴨鴨");
		table.Add("What_does_the_duck_say_Normal_25"+ "" 		, "地方的鴨鴨需要谷實");
		table.Add("What_does_the_duck_say_Normal_26"+ "" 		, "就算賣左一個我\n還有千千萬萬個我");
		table.Add("What_does_the_duck_say_Normal_27"+ "" 		, "其實你平日咁蠢有乜心得可以同大家分享下");
		table.Add("What_does_the_duck_say_Normal_28"+ "" 		, "我生得可愛得罪你咩？");
		table.Add("What_does_the_duck_say_Normal_29"+ "" 		, "我有特別的養鴨技巧");

		table.Add("What_does_the_duck_say_Old_0"+ "" 			, "咁老都要出黎做鴨….");
		table.Add("What_does_the_duck_say_Old_1"+ "" 			, "可以退休未呀?");
		// The leading space in this value is kept by Add and returned by getString unchanged.
		table.Add("What_does_the_duck_say_Old_2"+"" 				," 活到老\n做到老");

		table.Add("What_does_the_duck_say_Dirty_0"+ "" 			, "嗚嗚嗚~我已經賣唔出去啦");
		table.Add("What_does_the_duck_say_Dirty_1"+ "" 			, "格住個螢幕都聞到臭");
		table.Add("What_does_the_duck_say_Dirty_2"+ "" 			, "今鋪真係屎\nDuck");

		table.Add("What_does_the_duck_say_Sick_0"+ "" 			, "一早叫你打流感針ga啦");
		table.Add("What_does_the_duck_say_Sick_1"+ "" 			, "無啦無啦\n中禽流感啦");
		table.Add("What_does_the_duck_say_Sick_2"+ "" 			, "要洗手\n仲唔好掂佢地D便便");

		table.Add("What_does_the_duck_say_Starve_0"+ "" 		, "你由一開始就無比過飽飯我食");
		table.Add("What_does_the_duck_say_Starve_1"+ "" 		, "已經餓到無感覺了");
		table.Add("What_does_the_duck_say_Starve_2"+ "" 		, "救命呀\n有人虐畜呀");

		// Food0 to Food7 each have exactly two lines, _0 and _1, so eight food groups hold sixteen
		// entries.
		table.Add("What_does_the_duck_say_Food0_0"+ "" 		, "你真係餵我食谷實ga?");
		table.Add("What_does_the_duck_say_Food0_1"+ "" 		, "窮人恩物\n係谷實!");

		table.Add("What_does_the_duck_say_Food1_0"+ "" 		, "我係鴨又唔係金魚...");
		table.Add("What_does_the_duck_say_Food1_1"+ "" 		, "都好多過谷實ge...");

		table.Add("What_does_the_duck_say_Food2_0"+ "" 		, "食落都唔錯\n50分");
		table.Add("What_does_the_duck_say_Food2_1"+ "" 		, "嗯嗯嗯 唔錯唔錯");

		table.Add("What_does_the_duck_say_Food3_0"+ "" 		, "你唔係要我生啪下化?");
		table.Add("What_does_the_duck_say_Food3_1"+ "" 		, "比碗水黎呀\n唔該");

		table.Add("What_does_the_duck_say_Food4_0"+ "" 		, "一早知你係谷得超");
		table.Add("What_does_the_duck_say_Food4_1"+ "" 		, "我要食燒粟米~~~");

		table.Add("What_does_the_duck_say_Food5_0"+ "" 		, "睇個價錢就知好食");
		table.Add("What_does_the_duck_say_Food5_1"+ "" 		, "好食 好好食\n可以有D肉的話就最好");

		table.Add("What_does_the_duck_say_Food6_0"+ "" 		, "魚呀!係魚呀!");
		table.Add("What_does_the_duck_say_Food6_1"+ "" 		, "下次可唔可以煮熟少少?");

		table.Add("What_does_the_duck_say_Food7_0"+ "" 		, "快食金坷拉!\n一包能當包食");
		table.Add("What_does_the_duck_say_Food7_1"+ "" 		, "啪一粒醒腦提神\n索一索舒筋活絡");

		table.Add("What_does_the_duck_dont_eat_0"+ "" 		, "跟鴨咁耐唔知鴨食乜!?");
		table.Add("What_does_the_duck_dont_eat_1"+ "" 		, "唔啱食呀");

		// The last-word keys run 0 to 9, ten entries in all.
		table.Add("Sell_Duck_LastWord_0"+ "" 					, "結果我們的相識都只是一場交易");
		table.Add("Sell_Duck_LastWord_1"+ "" 					, "你賣隊友!?");
		table.Add("Sell_Duck_LastWord_2"+ "" 					, "你出賣我!?");
		table.Add("Sell_Duck_LastWord_3"+ "" 					, "我對你視如己出,你竟然咁對我?");
		table.Add("Sell_Duck_LastWord_4"+ "" 					, "我會望住你笑,笑到你心裡發寒!");
		table.Add("Sell_Duck_LastWord_5"+ "" 					, "I belive I can fly!!!");
		table.Add("Sell_Duck_LastWord_6"+ "" 					, "呀吓~~我要飛住天上!");
		table.Add("Sell_Duck_LastWord_7"+ "" 					, "點解?點解你要咁做?");
		table.Add("Sell_Duck_LastWord_8"+ "" 					, "如果~~~~命運能選擇~~~");
		table.Add("Sell_Duck_LastWord_9"+ "" 					, "我唔撈啦!Bye~~~~~~~");

		// The Skin keys start at 1, not 0, and run to 72. So
		// getString("What_does_the_duck_say_Skin_0") returns "", unlike the groups above that
		// start at 0.
		table.Add("What_does_the_duck_say_Skin_1"+ "" 		, "鴨鴨");
		table.Add("What_does_the_duck_say_Skin_2"+ "" 		, "我表面上係一隻鴨\n實際上都係一隻鴨");
		table.Add("What_does_the_duck_say_Skin_3"+ "" 		, "我相信我老婆");
		table.Add("What_does_the_duck_say_Skin_4"+ "" 		, "我成世鴨未食過野啊");
		table.Add("What_does_the_duck_say_Skin_5"+ "" 		, "早知唔食雞啦");
		table.Add("What_does_the_duck_say_Skin_6"+ "" 		, "成身都係屎呀…");
		table.Add("What_does_the_duck_say_Skin_7"+ "" 		, "留得青山在\n疑是地上霜");
		table.Add("What_does_the_duck_say_Skin_8"+ "" 		, "點解既?點解既?點解既?");
		table.Add("What_does_the_duck_say_Skin_9"+ "" 		, "食唔食腸仔蛋?");
		table.Add("What_does_the_duck_say_Skin_10"+ "" 		, "今晚食乜？冇所謂啦");
		table.Add("What_does_the_duck_say_Skin_11"+ "" 		, "正面上我呀!");
		table.Add("What_does_the_duck_say_Skin_12"+ "" 		, "睇我九秒九飛毛腿");
		table.Add("What_does_the_duck_say_Skin_13"+ "" 		, "你行比我睇勒");
		table.Add("What_does_the_duck_say_Skin_14"+ "" 		, "訓啦__頭");
		table.Add("What_does_the_duck_say_Skin_15"+ "" 		, "唔好日日都要OT\n比我訓啦!唔該!");
		table.Add("What_does_the_duck_say_Skin_16"+ "" 		, "你這剎那在何方\n我個雪櫃在廚房");
		table.Add("What_does_the_duck_say_Skin_17"+ "" 		, "……………………");
		table.Add("What_does_the_duck_say_Skin_18"+ "" 		, "絕招!潛水怕屈機!");
		table.Add("What_does_the_duck_say_Skin_19"+ "" 		, "邊個話鴨一定要識游水?");
		table.Add("What_does_the_duck_say_Skin_20"+ "" 		, "發你個財呀一定中啊");
		table.Add("What_does_the_duck_say_Skin_21"+ "" 		, "我無醉! 我無醉呀!");
		table.Add("What_does_the_duck_say_Skin_22"+ "" 		, "唔該,可唔可以幫我轉私家?");
		table.Add("What_does_the_duck_say_Skin_23"+ "" 		, "死都要叫返生…");
		table.Add("What_does_the_duck_say_Skin_24"+ "" 		, "慢慢變黑亦得,得左");
		table.Add("What_does_the_duck_say_Skin_25"+ "" 		, "立即變黑晒亦得,得左");
		table.Add("What_does_the_duck_say_Skin_26"+ "" 		, "旅行搵關鍵~");
		table.Add("What_does_the_duck_say_Skin_27"+ "" 		, "梳乎過梳乎蛋呀");
		table.Add("What_does_the_duck_say_Skin_28"+ "" 		, "正午 三角公園見 紅玫瑰為記");
		table.Add("What_does_the_duck_say_Skin_29"+ "" 		, "I go to school by duck");
		table.Add("What_does_the_duck_say_Skin_30"+ "" 		, "Hey Man! Yo!");
		table.Add("What_does_the_duck_say_Skin_31"+ "" 		, "Come on, Baby");
		table.Add("What_does_the_duck_say_Skin_32"+ "" 		, "我係鴨仔唔係兔仔");
		table.Add("What_does_the_duck_say_Skin_33"+ "" 		, "其實我係紳士黎既");
		table.Add("What_does_the_duck_say_Skin_34"+ "" 		, "芝麻開門!!");
		table.Add("What_does_the_duck_say_Skin_35"+ "" 		, "無糖食咪食薯片囉");
		table.Add("What_does_the_duck_say_Skin_36"+ "" 		, "神機妙算 大俠Duck!");
		table.Add("What_does_the_duck_say_Skin_37"+ "" 		, "望咩呀望? 隻揪啦!");
		table.Add("What_does_the_duck_say_Skin_38"+ "" 		, "筆強於劍！！");
		table.Add("What_does_the_duck_say_Skin_39"+ "" 		, "衰仔!比左家用未呀?");
		table.Add("What_does_the_duck_say_Skin_40"+ "" 		, "100%純脂肪同膽固醇");
		table.Add("What_does_the_duck_say_Skin_41"+ "" 		, "唔收神沙呀!");
		table.Add("What_does_the_duck_say_Skin_42"+ "" 		, "山水有相逢\nI will be back!");
		table.Add("What_does_the_duck_say_Skin_43"+ "" 		, "過去的就讓它過去\n曾經畢竟只是曾經");
		table.Add("What_does_the_duck_say_Skin_44"+ "" 		, "巴閉囉!英雄主義囉!疊馬囉!");
		table.Add("What_does_the_duck_say_Skin_45"+ "" 		, "買保險未呀?想住私家定公立");
		table.Add("What_does_the_duck_say_Skin_46"+ "" 		, "拎舊豬肉返去頂住數先啦");
		table.Add("What_does_the_duck_say_Skin_47"+ "" 		, "你睇我唔到~你睇我唔到~你係都睇我唔到");
		table.Add("What_does_the_duck_say_Skin_48"+ "" 		, "到左公海未?");
		table.Add("What_does_the_duck_say_Skin_49"+ "" 		, "有冇做乖細路啊？");
		table.Add("What_does_the_duck_say_Skin_50"+ "" 		, "無利是出黎拜年?");
		table.Add("What_does_the_duck_say_Skin_51"+ "" 		, "哥德式嘅野你識條鐵咩?");
		table.Add("What_does_the_duck_say_Skin_52"+ "" 		, "梅菲斯特你呃我！");
		table.Add("What_does_the_duck_say_Skin_53"+ "" 		, "你班友仔,比我抖下得唔得?");
		table.Add("What_does_the_duck_say_Skin_54"+ "" 		, "鴨波氣功!!");
		table.Add("What_does_the_duck_say_Skin_55"+ "" 		, "呀~好男Duck不戰一場嗎?");
		table.Add("What_does_the_duck_say_Skin_56"+ "" 		, "我要替月行道！");
		table.Add("What_does_the_duck_say_Skin_57"+ "" 		, "非常好！");
		table.Add("What_does_the_duck_say_Skin_58"+ "" 		, "奴隸獸~奴隸獸~");
		table.Add("What_does_the_duck_say_Skin_59"+ "" 		, "等埋`等埋呀~");
		table.Add("What_does_the_duck_say_Skin_60"+ "" 		, "聽日記得準時返工呀");
		table.Add("What_does_the_duck_say_Skin_61"+ "" 		, "我隻腳趾都貴過你成個人");
		table.Add("What_does_the_duck_say_Skin_62"+ "" 		, "送給第二名的你");
		table.Add("What_does_the_duck_say_Skin_63"+ "" 		, "得罪方丈仲想走?");
		table.Add("What_does_the_duck_say_Skin_64"+ "" 		, "大鵬金翅鳥");
		table.Add("What_does_the_duck_say_Skin_65"+ "" 		, "你的是我的\n我的還是我的");
		table.Add("What_does_the_duck_say_Skin_66"+ "" 		, "連關羽都黎拜我啊");
		table.Add("What_does_the_duck_say_Skin_67"+ "" 		, "可來共決死！");
		table.Add("What_does_the_duck_say_Skin_68"+ "" 		, "大地在我腳下 國計掌於手中");
		table.Add("What_does_the_duck_say_Skin_69"+ "" 		, "一睇就知我King Duck啦");
		table.Add("What_does_the_duck_say_Skin_70"+ "" 		, "信鴨者得永生");
		table.Add("What_does_the_duck_say_Skin_71"+ "" 		, "阿彌陀佛 善哉善哉");
		table.Add("What_does_the_duck_say_Skin_72"+ "" 		, "唉...家陣D後生...");
		// This key ends in a word rather than a number, so a loop that builds Skin keys from
		// integers never reaches it.
		table.Add("What_does_the_duck_say_Skin_gotohell"+ "" 	, "落地獄!!");

		// The Dark_Tips keys are plain names; only the two Sell tips carry a suffix, and those are
		// numbered from 1.
		table.Add("Dark_Tips_Hungry" , "係時候餵肥佢啦");
		table.Add("Dark_Tips_Sick" , "打左流感針未呀? 未打快D打啦");
		table.Add("Dark_Tips_NoMoney" , "無啦無啦 唔值錢啦");
		table.Add("Dark_Tips_Sell_1" , "養得夠肥啦 賣Q左佢啦");
		table.Add("Dark_Tips_Sell_2" , "就黎過期啦 快D賣左佢");
		table.Add("Dark_Tips_Hea" , "無咩野做 Hea下先啦");


		// The finished table goes back to the caller and is not stored here. getSetting and the
		// constructor are what assign it to lang.
		return table;
	}


	//簡體中文

	public static Hashtable langCN()
	{
		// Like langZH, this creates a new table on every call and returns it to the caller.
		// getSetting stores the result in lang when the flag is true.
		Hashtable table = new Hashtable ();

		//初始化資料繫....

		return table;
	}




}
