/*
 * Sends each request to a server script under Master.URL and turns the reply into shared game
 * state. A request body is semicolon-joined text that SecurityUtility.encrypt turns into the
 * single form field action, posted by LoadWWWUtility.loadWWWwithForm, whose callback hands back
 * the reply. login is the main path. Every reply it gets first goes through
 * handle_component_login, which rebuilds each tagged section found into DataMaster or the lists on
 * gfc; then a per-action branch copies action-specific results onto display components. The finish
 * flag brackets each request so callers can tell that it ran to its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class MainPageRequestInterface : MonoBehaviour
{
    /// <summary>
    /// All request coroutines share this flag. Each sets it false on entry and true on its last
    /// line, so overlapping requests read and write one value.
    /// </summary>
    bool finish;

    public MainPageUseMainFlow gfc;

    void Start()
    {
        finish = false;
        gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
    }

    public bool getFinish()
    {
        return finish;
    }

    /// <summary>
    /// Reads the saved text named tmp and returns the base64 of its UTF-8 bytes. When nothing is
    /// saved, the word none is encoded, giving bm9uZQ==. Base64 output contains no ';', so it
    /// cannot add separators to the request text it is joined into.
    /// </summary>
    public string getBase64TmpData()
    {
        string tmpdata = SaveAndLoadUtility.LoadOtherTxt("tmp");
        byte[] data = Encoding.UTF8.GetBytes(tmpdata == null ? "none" : tmpdata);
        return Convert.ToBase64String(data);
    }

    /// <summary>
    /// The fields are action, VERSION, DLC_VERSION, ID, KEY and tmp, in that order, followed by
    /// each non-null extra. A null extra is skipped rather than sent empty, so passing extra2
    /// without extra1 would put extra2 in the first extra slot. For example, login("sell", "7")
    /// sends sell;version;dlc;id;key;tmp;7 before encryption.
    /// </summary>
    public IEnumerator login(string action = "login", string extra1 = null, string extra2 = null, string extra3 = null)
    {
        finish = false;
        string url = Master.URL + "login.php";
        string send_data = action + ";" + Master.VERSION + ";" + Master.DLC_VERSION + ";" + DataMaster.ID + ";" + DataMaster.KEY + ";" + getBase64TmpData();
        send_data += extra1 == null ? string.Empty : ";" + extra1;
        send_data += extra2 == null ? string.Empty : ";" + extra2;
        send_data += extra3 == null ? string.Empty : ";" + extra3;
        Debug.Log("login: " + action);
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        // res starts empty, not null. If the callback is never invoked, the empty text is still
        // parsed; if the callback hands back null, all parsing is skipped.
        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => { res = value; }));
        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            // Shared sections are applied before the per-action branch, so the branch sees the
            // rebuilt lists. For example, the draw case counts ducks after the reply's ducks
            // section has replaced the list.
            handle_component_login(tempdata);

            // Actions without a case here, such as plain login, only receive the shared sections.
            switch (action)
            {
                case "sell":
                    {
                        if (SplitUtility.isTagExist(tempdata, "sell"))
                        {
                            string[] sell = SplitUtility.GetStringListFrom(tempdata, "sell");
                            // Only field 1 of the sell record is read.
                            gfc.mpusells.sellMoney = sell[1];
                        }
                        break;
                    }
                case "draw":
                    {
                        if (SplitUtility.isTagExist(tempdata, "draw"))
                        {
                            string[] draw = SplitUtility.GetStringListFrom(tempdata, "draw");
                            // A duck count of exactly 1 after the shared parse triggers
                            // setLastShitActionTime before the draw result is stored.
                            if (gfc.class_duck.getDuckListLength() == 1)
                            {
                                gfc.class_shit.setLastShitActionTime();
                            }
                            gfc.mpugus.setData(draw[0], draw[1], string.Empty);
                        }
                        break;
                    }
                case "incubate_reply":
                    {
                        if (SplitUtility.isTagExist(tempdata, "spawn"))
                        {
                            string incubate_spawn = SplitUtility.GetStringFrom(tempdata, "spawn");
                            // A spawn value of fail returns through the QR or in-app sender
                            // component, as chosen by Master.QrCodeUsed. Any other value is split
                            // as a record, which needs at least nine fields.
                            if (incubate_spawn.Equals("fail"))
                            {
                                if (Master.QrCodeUsed)
                                {
                                    gfc.qrgen.ReturnToPrevPage();
                                }
                                else
                                {
                                    gfc.mpuisends.ReturnToPrevPage();
                                }
                            }
                            else
                            {
                                string[] spawn = SplitUtility.GetStringListFrom(tempdata, "spawn");
                                // Fields 8 and 0 are passed in that order. The refresh, page
                                // change, mpuges.init and button re-enable then follow, in this
                                // order.
                                gfc.mpuges.setData(spawn[8], spawn[0]);
                                gfc.mpubds.updateAfterIncubate();
                                gfc.phm.gotoPage(PageState.PAGE_MAIN, false);
                                gfc.mpuges.init();
                                gfc.BaseButtonToggle(true);
                            }
                        }
                        break;
                    }
                case "incubate_create":
                    {
                        if (SplitUtility.isTagExist(tempdata, "newegg"))
                        {
                            string[] spawn = SplitUtility.GetStringListFrom(tempdata, "newegg");
                            // The newegg record needs at least ten fields; fields 9 and 2 are
                            // passed.
                            gfc.mpuges.setData(spawn[9], spawn[2]);
                        }
                        break;
                    }
                case "egg_born":
                    {
                        if (SplitUtility.isTagExist(tempdata, "born"))
                        {
                            string[] born = SplitUtility.GetStringListFrom(tempdata, "born");
                            // The argument order is field 0, field 2, field 1. The draw case calls
                            // the same method with an empty third argument.
                            gfc.mpugus.setData(born[0], born[2], born[1]);
                        }
                        break;
                    }
                case "pay_coin":
                    {
                        if (SplitUtility.isTagExist(tempdata, "payres"))
                        {
                            string[] spawn = SplitUtility.GetStringListFrom(tempdata, "payres");
                            gfc.mpubcs.payRes = spawn[0];
                            gfc.mpubcs.payCoin = spawn[1];

                            // SaveTmpData runs only when a payres record arrived, and only after
                            // both values are stored.
                            gfc.SaveTmpData();
                        }
                        break;
                    }
            }
        }

        // This is reached whether or not a reply was parsed. An exception thrown while parsing
        // ends the coroutine before this line and leaves finish false.
        finish = true;
    }

    /// <summary>
    /// Reads the section under specificWord, splits it on '|' into records, and parses each record
    /// with the same tag into a RankRecord from its first four fields, appended to targetList. If a
    /// record yields fewer than four fields, the indexing throws. A missing tag adds nothing.
    /// </summary>
    private void component_retrieveRank(string input, string specificWord, RankRecordList targetList)
    {
        if (SplitUtility.isTagExist(input, specificWord))
        {
            string rank100string = SplitUtility.GetStringFrom(input, specificWord);
            string[] rank100records = SplitUtility.SplitString(rank100string, "|");
            if (rank100records.Length > 0)
            {
                for (int k = 0; k < rank100records.Length; k++)
                {
                    string[] rank100records_sep = SplitUtility.GetStringListFrom(rank100records[k], specificWord);
                    targetList.addRecordList(new RankRecord(rank100records_sep[0], rank100records_sep[1], rank100records_sep[2], rank100records_sep[3]));
                }
            }
        }
    }

    /// <summary>
    /// Each section is applied only when its tag appears, so a reply without a tag leaves that data
    /// unchanged. Ducks and eggs are emptied as soon as their outer tag is present, even with no
    /// entries. Sale records, foods, announcements and draw pools are cleared only once an inner
    /// entry tag exists, so an empty section of those keeps the old list.
    /// </summary>
    public void handle_component_login(string tempdata)
    {
        //系統
        if (SplitUtility.isTagExist(tempdata, "sys"))
        {
            // The sys record needs at least 15 fields. Fields 1 to 9 go through int.Parse, which
            // throws FormatException on non-numeric text; that ends the whole parse here and skips
            // every later section.
            string[] sys = SplitUtility.GetStringListFrom(tempdata, "sys");
            DataMaster.SYS_TIME = sys[0];
            DataMaster.FEED_TIME_HOUR_GAP = int.Parse(sys[1]);
            DataMaster.DUCK_CAN_HOLD_SPACE_MIN = int.Parse(sys[2]);
            DataMaster.DUCK_CAN_HOLD_SPACE_MAX = int.Parse(sys[3]);
            DataMaster.DUCK_SHIT_GEN_HOUR_GAP = int.Parse(sys[4]);
            DataMaster.DUCK_SHIT_MAX_QUAN = int.Parse(sys[5]);
            DataMaster.EGG_INCUBATE_REQUIRE_MINUTE = int.Parse(sys[6]);
            DataMaster.WEIGHT_MULTIPLE_WHEN_USED_ITEM = int.Parse(sys[7]);
            DataMaster.WEIGHT_OF_PROBLEM_DUCK = int.Parse(sys[8]);
            DataMaster.WEIGHT_OF_NORMAL_DUCK = int.Parse(sys[9]);
            // This is the offset of server time from the device clock, with SYS_TIME read as
            // yyyy-MM-dd HH:mm:ss. A server time of 10:00:05 against a local 10:00:00 gives +5
            // seconds.
            DataMaster.SYS_TIME_DIFF = ConverterUtility.getDateTime(DataMaster.SYS_TIME, "yyyy-MM-dd HH:mm:ss").Subtract(System.DateTime.Now);
            // Fields 10 to 14 are stored as text without parsing.
            DataMaster.DUCK_OLD_TIME = sys[10];
            DataMaster.SELL_PRICE_FACTOR_A = sys[11];
            DataMaster.SELL_PRICE_FACTOR_B = sys[12];
            DataMaster.SELL_PRICE_OF_OLD_DUCK = sys[13];
            DataMaster.SELL_PRICE_OF_OTHOR_PROBLEM_DUCK = sys[14];
        }
        //成交記錄
        if (SplitUtility.isTagExist(tempdata, "srs"))
        {
            string srsstring = SplitUtility.GetStringFrom(tempdata, "srs");
            if (SplitUtility.isTagExist(srsstring, "sr"))
            {
                string[] srs = SplitUtility.SplitStringByDefaultSymbol(srsstring);
                if (srs.Length > 0)
                {
                    gfc.class_srl.clearRecordList();
                    for (int i = 0; i < DataMaster.DuckBasicDetail.getBasicDataListLength(); i++)
                    {
                        DataMaster.DuckBasicDetail.getBasicDataList(i).resetDuckAtlas();
                    }
                    // Field 0 of each record is the duck uuid that is matched against the basic
                    // data below.
                    for (int k = 0; k < srs.Length; k++)
                    {
                        string[] spawn = SplitUtility.GetStringListFrom(srs[k], "sr");
                        SellRecord temp_record = new SellRecord(spawn[0], spawn[1], spawn[2], spawn[3]);
                        gfc.class_srl.addRecordList(temp_record);

                        // Sale statistics are counted into the matching atlas from zero on every
                        // parse, as the record list is.
                        for (int i = 0; i < DataMaster.DuckBasicDetail.getBasicDataListLength(); i++)
                        {
                            // Only the first basic entry with a matching uuid is updated. A record
                            // that matches none is still added to the record list but counts
                            // toward no atlas.
                            if (spawn[0].Equals(DataMaster.DuckBasicDetail.getBasicDataList(i).getDuckUuid()))
                            {
                                DuckAtlasData temp_atlas = DataMaster.DuckBasicDetail.getBasicDataList(i).getDuckAtlas();
                                temp_atlas.addDuckSoldQuan(1);
                                temp_atlas.changeDuckSoldMaxMoney(temp_record.getSoldPrice());
                                temp_atlas.changeDuckSoldMaxWeight(temp_record.getSoldWeight());
                                temp_atlas.setDuckSoldBefore();
                                break;
                            }
                        }
                    }
                }
            }
        }
        //獎項
        if (SplitUtility.isTagExist(tempdata, "awards"))
        {
            string awards = SplitUtility.GetStringFrom(tempdata, "awards");
            if (SplitUtility.isTagExist(awards, "award"))
            {
                // Awards are replaced as a whole array. An awards section without any award entry
                // leaves the old array in place.
                string[] awards_sep = SplitUtility.SplitStringByDefaultSymbol(awards);
                if (awards_sep.Length > 0)
                {
                    List<string> awardsList = new List<string>();
                    for (int i = 0; i < awards_sep.Length; i++)
                    {
                        awardsList.Add(SplitUtility.GetStringFrom(awards_sep[i], "award"));
                    }
                    DataMaster.AwardsData = awardsList.ToArray();
                }
            }
        }
        //排行
        if (SplitUtility.isTagExist(tempdata, "rank"))
        {
            string rank = SplitUtility.GetStringFrom(tempdata, "rank");
            // The rank store is cleared whenever a rank section arrives. All six lists below are
            // added even when their sub-section is missing, so the store always ends with six
            // lists: r100 then s100 for money, sell and collect, in that order.
            gfc.class_rrs.clearRankList();

            RankRecordList rank_money = new RankRecordList("收入排名");
            RankRecordList star_money = new RankRecordList("收入排名");

            RankRecordList rank_sell = new RankRecordList("出賣排名");
            RankRecordList star_sell = new RankRecordList("出賣排名");

            RankRecordList rank_collect = new RankRecordList("圖鑑排名");
            RankRecordList star_collect = new RankRecordList("圖鑑排名");

            if (SplitUtility.isTagExist(rank, "money"))
            {
                string rank_m = SplitUtility.GetStringFrom(rank, "money");
                component_retrieveRank(rank_m, "r100", rank_money);
                component_retrieveRank(rank_m, "s100", star_money);
            }

            if (SplitUtility.isTagExist(rank, "sell"))
            {
                string rank_s = SplitUtility.GetStringFrom(rank, "sell");
                component_retrieveRank(rank_s, "r100", rank_sell);
                component_retrieveRank(rank_s, "s100", star_sell);
            }

            if (SplitUtility.isTagExist(rank, "collect"))
            {
                string rank_c = SplitUtility.GetStringFrom(rank, "collect");
                component_retrieveRank(rank_c, "r100", rank_collect);
                component_retrieveRank(rank_c, "s100", star_collect);
            }

            gfc.class_rrs.addRankList(rank_money);
            gfc.class_rrs.addRankList(star_money);
            gfc.class_rrs.addRankList(rank_sell);
            gfc.class_rrs.addRankList(star_sell);
            gfc.class_rrs.addRankList(rank_collect);
            gfc.class_rrs.addRankList(star_collect);
        }
        //鴨飼料
        if (SplitUtility.isTagExist(tempdata, "foods"))
        {
            string foodstring = SplitUtility.GetStringFrom(tempdata, "foods");
            if (SplitUtility.isTagExist(foodstring, "food"))
            {
                string[] foods = SplitUtility.SplitStringByDefaultSymbol(foodstring);
                if (foods.Length > 0)
                {
                    gfc.class_fdl.clearRecordList();
                    for (int i = 0; i < foods.Length; i++)
                    {
                        string[] spawn = SplitUtility.GetStringListFrom(foods[i], "food");
                        gfc.class_fdl.addRecordList(new FoodData(spawn[0], spawn[1], spawn[2], spawn[3], spawn[4], spawn[5]));
                    }
                }
            }
        }
        //玩家基本資料
        if (SplitUtility.isTagExist(tempdata, "basic"))
        {
            string basicdata = SplitUtility.GetStringFrom(tempdata, "basic");
            if (SplitUtility.isTagExist(basicdata, "userinfo"))
            {
                string[] userinfo = SplitUtility.GetStringListFrom(basicdata, "userinfo");
                DataMaster.PlayerData.init(userinfo[0], userinfo[1], userinfo[2], userinfo[3], userinfo[4], userinfo[5]);
            }
            if (SplitUtility.isTagExist(basicdata, "itemcount"))
            {
                DataMaster.PlayerData.initItem(SplitUtility.GetStringListFrom(basicdata, "itemcount"));
                // The hold limit is read from item slot 0 after initItem has set the item counts,
                // so these two calls must keep this order.
                DataMaster.PlayerData.setHoldLimit(DataMaster.PlayerData.getItemSlot(0));
            }
        }
        //公告
        if (SplitUtility.isTagExist(tempdata, "announcement"))
        {
            string announcement = SplitUtility.GetStringFrom(tempdata, "announcement");
            if (SplitUtility.isTagExist(announcement, "announ"))
            {
                string[] announs = SplitUtility.SplitStringByDefaultSymbol(announcement);
                if (announs.Length > 0)
                {
                    DataMaster.PlayerData.clearAnnounceList();
                    for (int i = 0; i < announs.Length; i++)
                    {
                        string single_announ = SplitUtility.GetStringFrom(announs[i], "announ");
                        // Entries that are empty or only whitespace are dropped. The list has
                        // already been cleared, so a section holding only blank entries leaves it
                        // empty.
                        if (!single_announ.Trim().Equals(string.Empty))
                        {
                            DataMaster.PlayerData.addAnnounceList(single_announ);
                        }
                    }
                }
            }
        }
        //金錢對應
        if (SplitUtility.isTagExist(tempdata, "iap"))
        {
            // The price array is replaced with all fields of the iap record.
            DataMaster.IapPriceData = SplitUtility.GetStringListFrom(tempdata, "iap");
        }
        //鴨子
        if (SplitUtility.isTagExist(tempdata, "ducks"))
        {
            string ducksstring = SplitUtility.GetStringFrom(tempdata, "ducks");

            // The list is cleared before the inner tag check, so a ducks section with no duck
            // entries leaves an empty list.
            gfc.class_duck.clearDuckList();

            if (SplitUtility.isTagExist(ducksstring, "duck"))
            {
                string[] ducks = SplitUtility.SplitStringByDefaultSymbol(ducksstring);
                if (ducks.Length > 0)
                {
                    for (int i = 0; i < ducks.Length; i++)
                    {
                        string[] spawn = SplitUtility.GetStringListFrom(ducks[i], "duck");
                        // Index i is the duck's position in this reply. Each record needs at least
                        // 32 fields: fields 0 to 9 and 26 to 30 go to the constructor, 10 to 25
                        // are the sixteen food values, and 31 is the last feed date.
                        Duck temp_add_duck = new Duck(i, spawn[0], spawn[1], spawn[2], spawn[3], spawn[4], spawn[5], spawn[6], spawn[7], spawn[8], spawn[26], spawn[27], spawn[28], spawn[29], spawn[30], spawn[9]);
                        // All sixteen food values go through int.Parse, so one non-numeric value
                        // throws. The ducks added before it remain, and the rest of the ducks and
                        // all later sections are skipped.
                        temp_add_duck.setDuckFoodList(new ArrayList { int.Parse(spawn[10]), int.Parse(spawn[11]), int.Parse(spawn[12]), int.Parse(spawn[13]), int.Parse(spawn[14]), int.Parse(spawn[15]), int.Parse(spawn[16]), int.Parse(spawn[17]), int.Parse(spawn[18]), int.Parse(spawn[19]), int.Parse(spawn[20]), int.Parse(spawn[21]), int.Parse(spawn[22]), int.Parse(spawn[23]), int.Parse(spawn[24]), int.Parse(spawn[25]) });
                        temp_add_duck.setLastFeedDate(spawn[31]);
                        gfc.class_duck.addDuckList(temp_add_duck);
                    }
                }
            }
        }
        //鴨蛋
        if (SplitUtility.isTagExist(tempdata, "eggs"))
        {
            string eggsstring = SplitUtility.GetStringFrom(tempdata, "eggs");

            // The egg list is cleared and the egg timer re-initialised before parsing, even when
            // no egg entries follow.
            gfc.class_egg.clearEggList();
            gfc.mpucp.initEggTimer();

            if (SplitUtility.isTagExist(eggsstring, "egg"))
            {
                string[] eggs = SplitUtility.SplitStringByDefaultSymbol(eggsstring);
                if (eggs.Length > 0)
                {
                    for (int i = 0; i < eggs.Length; i++)
                    {
                        string[] spawn = SplitUtility.GetStringListFrom(eggs[i], "egg");
                        // Each egg record needs at least eleven fields, which are passed in order.
                        gfc.class_egg.addEggList(new EggRecord(spawn[0], spawn[1], spawn[2], spawn[3], spawn[4], spawn[5], spawn[6], spawn[7], spawn[8], spawn[9], spawn[10]));
                    }
                }
            }
        }
        //抽鴨池
        if (SplitUtility.isTagExist(tempdata, "pools"))
        {
            string poolstring = SplitUtility.GetStringFrom(tempdata, "pools");
            if (SplitUtility.isTagExist(poolstring, "pool"))
            {
                string[] pools = SplitUtility.SplitStringByDefaultSymbol(poolstring);
                if (pools.Length > 0)
                {
                    gfc.class_drl.clearRecordList();
                    for (int i = 0; i < pools.Length; i++)
                    {
                        string[] spawn = SplitUtility.GetStringListFrom(pools[i], "pool");
                        // Each pool record is built from its first four fields.
                        gfc.class_drl.addRecordList(new DrawRecord(spawn[0], spawn[1], spawn[2], spawn[3]));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends only transfer, id and code, with no version, key or tmp data, to transfer.php. The raw
    /// reply goes to SaveAndLoadUtility.Save without being parsed, so no shared state is rebuilt
    /// here.
    /// </summary>
    public IEnumerator transfer(string id, string code)
    {
        finish = false;
        string url = Master.URL + "transfer.php";
        string send_data = "transfer;" + id + ";" + code;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => { res = value; }));
        if (res != null)
        {
            SaveAndLoadUtility.Save(res);
        }

        finish = true;
    }

    /// <summary>
    /// Posts to draw.php with ID and KEY placed before the pool id, and reads only the draw record.
    /// Unlike login with the draw action, it applies no shared sections.
    /// </summary>
    public IEnumerator draw(string id)
    {
        finish = false;
        string url = Master.URL + "draw.php";
        string send_data = "draw;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + id + ";" + getBase64TmpData();
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => { res = value; }));
        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            if (SplitUtility.isTagExist(tempdata, "draw"))
            {
                string[] draw = SplitUtility.GetStringListFrom(tempdata, "draw");
                gfc.mpugus.setData(draw[0], draw[1], string.Empty);
            }
        }

        finish = true;
    }

    /// <summary>
    /// Uses the same body layout as draw, sent to sell.php. finish is set even when the reply is
    /// null.
    /// </summary>
    public IEnumerator sell(string id)
    {
        finish = false;
        string url = Master.URL + "sell.php";
        string send_data = "sell;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + id + ";" + getBase64TmpData();
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => { res = value; }));
        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");
        }

        finish = true;
    }

    public IEnumerator incubateCreate(string self_duck_uuid, string other_show_id, string other_duck_uuid)
    {
        finish = false;
        string url = Master.URL + "incubate_create.php";
        string send_data = "incubate_create;100000001;ud_000000000000aa.00000001;100000002;ud_000000000000bb.00000002";
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => { res = value; }));
        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");
        }

        finish = true;
    }

    public IEnumerator incubateReply(string self_duck_uuid)
    {
        finish = false;
        string url = Master.URL + "incubate_reply.php";
        string send_data = "incubate_reply;100000001;ud_000000000000aa.00000001";
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => { res = value; }));
        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");
        }

        finish = true;
    }
}
