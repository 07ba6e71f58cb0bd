/*
 * Holds the runtime records of a duck-raising game: ducks, eggs, foods, player data, rankings,
 * sales, droppings and shop entries. Most classes wrap an untyped ArrayList with add, get, length
 * and clear accessors, and the getters cast on read. Duck finds its static row in
 * DataMaster.DuckBasicDetail when it is built. Through the MainPageUseMainFlow on the
 * "GameFlowControl" object, Duck reads grow and old times, the dropping list and the food table to
 * advance its status flags and to build its displayed skin, name and weight. Flags are strings
 * that setters only ever set to "1" and that are read through StringUtility.StringToBool. Several
 * records write themselves out as bracket-tagged strings, and each per-item record ends in
 * "{#~|}".
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// One owned duck: its identity, string flags, per-slot feed counts and cached basic data row.
/// DataMaster.DuckBasicDetail must be loaded before any Duck is constructed.
/// </summary>
public class Duck
{
	/// <summary>
	/// Set only in the constructor and null when the flow-control object or its component is
	/// missing. checkStatusChange, checkIsOld and decideDisplayWhatInfo all read through it, so
	/// they need that object to exist when the duck is created.
	/// </summary>
	private MainPageUseMainFlow gfc;
	private int Index;
	/// <summary>
	/// Written as the first field of printFeedRecord's output.
	/// </summary>
	private string DuckUuid;
	/// <summary>
	/// Matched against DuckBasicDetail rows by findBasicData. After growth, decideDisplayWhatInfo
	/// parses it as a number to pick the display row.
	/// </summary>
	private string DuckId;
	private string CreateDate;
	private string HabitA;
	private string HabitB;
	private string UsedItemVaccine;
	private string UsedItemAddWeightPill;
	private string UsedItemAntiGrown;
	private string UsedItemHormone;
	private string IsSick;
	private string IsDirty;
	private string IsStarve;
	private string IsOld;
	private string IsOrdinary;
	/// <summary>
	/// Not a constructor argument and not written by printFeedRecord. It starts at "0" for every
	/// new Duck and only setIsGrew changes it.
	/// </summary>
	private string IsGrew = "0";

	private DuckBasicData Basic;

	/// <summary>
	/// Placeholder timestamp kept until setLastFeedDate replaces it. printFeedRecord writes
	/// whatever is stored.
	/// </summary>
	private string LastFeedDate = "0000-00-00 00:00:00";
	/// <summary>
	/// Feed counts stored as boxed ints, one per food slot. decideDisplayWhatInfo reads it as two
	/// runs of FOOD_TOTAL_TYPE_COUNT slots. Every reader casts elements back to int, so only ints
	/// may be added.
	/// </summary>
	private ArrayList DuckFoodList;

	/// <summary>
	/// Overwritten by the constructor; the default only matters before that assignment.
	/// </summary>
	private string DuckHasIncubated = "0";

	public Duck (int _Index, string _DuckUuid, string _DuckId, string _CreateDate, string _HabitA, string _HabitB, string _UsedItemVaccine, string _UsedItemAddWeightPill, string _UsedItemAntiGrown, string _UsedItemHormone, string _IsSick, string _IsDirty, string _IsStarve, string _IsOld, string _IsOrdinary, string _DuckHasIncubated)
	{
		this.Index = _Index;
		this.DuckUuid = _DuckUuid;
		this.DuckId = _DuckId;
		this.CreateDate = _CreateDate;
		this.HabitA = _HabitA;
		this.HabitB = _HabitB;
		this.UsedItemVaccine = _UsedItemVaccine;
		this.UsedItemAddWeightPill = _UsedItemAddWeightPill;
		this.UsedItemAntiGrown = _UsedItemAntiGrown;
		this.UsedItemHormone = _UsedItemHormone;
		this.IsSick = _IsSick;
		this.IsDirty = _IsDirty;
		this.IsStarve = _IsStarve;
		this.IsOld = _IsOld;
		this.IsOrdinary = _IsOrdinary;
		this.DuckHasIncubated = _DuckHasIncubated;

		// Must run after DuckId is assigned, because findBasicData matches on it. The index it
		// returns, -1 when nothing matches, goes straight to getBasicDataList, and the row is
		// cached for the duck's lifetime.
		this.Basic = DataMaster.DuckBasicDetail.getBasicDataList (findBasicData ());
		this.DuckFoodList = new ArrayList ();

		// Looks the object up by name up to three times. gfc stays null unless both the object and
		// its MainPageUseMainFlow component are found.
		if (GameObject.Find ("GameFlowControl") != null && GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> () != null) {
			gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		} else {
			gfc = null;
		}
	}

	/// <summary>
	/// Builds the save line for this duck. It writes each feed count followed by ";", then the four
	/// item flags, then the five status flags. Counts [2,0,1] give
	/// "[td]uuid;date;2;0;1;v;w;a;h;sick;dirty;starve;old;ordinary[/td]{#~|}". HabitA, HabitB,
	/// IsGrew and DuckHasIncubated are not included.
	/// </summary>
	public string printFeedRecord(){
		string sDuckFoodList = string.Empty;

		for (int i = 0; i < this.DuckFoodList.Count; i++) {
			sDuckFoodList += this.DuckFoodList[i] + ";";
		}

		// Because every feed count already ends with ";", the item flags follow with no extra
		// separator. With an empty list they come straight after the date's ";".
		sDuckFoodList += this.UsedItemVaccine + ";" + this.UsedItemAddWeightPill + ";" + this.UsedItemAntiGrown + ";" + this.UsedItemHormone;
		sDuckFoodList += ";";
		sDuckFoodList += this.IsSick + ";" + this.IsDirty + ";" + this.IsStarve + ";" + this.IsOld + ";" + this.IsOrdinary;

		return "[td]" + this.getDuckUuid() + ";" + this.getLastFeedDate() + ";" + sDuckFoodList + "[/td]" + "{#~|}";
	}

	/* Returns */
	public int getIndex(){
		return this.Index;
	}
	public void setIndex(int _Index){
		this.Index = _Index;
	}
	/// <summary>
	/// Adds up every slot in both runs with no multiplier. An empty list gives 0, and
	/// checkStatusChange treats 0 as starving.
	/// </summary>
	public int getCurrFeedCount(){
		int currFeedCount = 0;

		for (int i = 0; i < this.getDuckFoodListLength (); i++) {
			currFeedCount += this.getDuckFoodList (i);
		}
		return currFeedCount;
	}
	public string getIsSick(){
		return this.IsSick;
	}
	public string getIsDirty(){
		return this.IsDirty;
	}
	public string getIsStarve(){
		return this.IsStarve;
	}
	public string getIsOld(){
		return this.IsOld;
	}
	public string getIsOrdinary(){
		return this.IsOrdinary;
	}
	public string getIsGrew(){
		return this.IsGrew;
	}
	public bool getBoolIsGrew(){
		return StringUtility.StringToBool (this.IsGrew);
	}

	public bool getBoolIsSick(){
		return StringUtility.StringToBool (this.IsSick);
	}
	public bool getBoolIsDirty(){
		return StringUtility.StringToBool (this.IsDirty);
	}
	public bool getBoolIsStarve(){
		return StringUtility.StringToBool (this.IsStarve);
	}
	public bool getBoolIsOld(){
		return StringUtility.StringToBool (this.IsOld);
	}
	public bool getBoolIsOrdinary(){
		return StringUtility.StringToBool (this.IsOrdinary);
	}
	public string getDuckHasIncubated(){
		return this.DuckHasIncubated;
	}
	public bool getBoolDuckHasIncubated(){
		return StringUtility.StringToBool (this.DuckHasIncubated);
	}
	/* Sets */
	public void setIsSick(){
		this.IsSick = "1";
	}
	public void setIsDirty(){
		this.IsDirty = "1";
	}
	public void setIsStarve(){
		this.IsStarve = "1";
	}
	public void setIsOld(){
		this.IsOld = "1";
	}
	public void setIsOrdinary(){
		this.IsOrdinary = "1";
	}
	public void setIsGrew(){
		this.IsGrew = "1";
	}
	public void setDuckHasIncubated(){
		this.DuckHasIncubated = "1";
	}
	
	public string getLastFeedDate(){
		return this.LastFeedDate;
	}
	public void setLastFeedDate(string _LastFeedDate){
		this.LastFeedDate = _LastFeedDate;
	}
	/* Array Processor */
	public void setDuckFoodList(ArrayList _DuckFoodList){
		this.DuckFoodList = _DuckFoodList;
	}
	public void addDuckFoodList(int al){
		this.DuckFoodList.Add(al);
	}
	public int getDuckFoodList(int index){
		return (int)this.DuckFoodList[index];
	}
	public int getDuckFoodListLength(){
		return this.DuckFoodList.Count;
	}
	public void clearDuckFoodList(){
		this.DuckFoodList.Clear ();
	}
	/// <summary>
	/// The slot must already exist, or the ArrayList indexer throws ArgumentOutOfRangeException.
	/// For example, slot 2 holding 3 becomes 4 with the default addQuan.
	/// </summary>
	public void addDuckFood(int index, int addQuan = 1){
		this.DuckFoodList [index] = (int)this.DuckFoodList [index] + addQuan;
	}
	/* Processors */
	private int findBasicData(){
		// Scans linearly and keeps the first matching row. The result stays -1 when no row has
		// this DuckId.
		int index = -1;

		for (int i = 0; i < DataMaster.DuckBasicDetail.getBasicDataListLength (); i++) {
			if(this.DuckId.Equals(DataMaster.DuckBasicDetail.getBasicDataList (i).getDuckId ())){
				index = i;
				break;
			}
		}

		return index;
	}

	public DuckBasicData getBasic(){
		return this.Basic;
	}
	public string getDuckUuid(){
		return this.DuckUuid;
	}
	public string getDuckId(){
		return this.DuckId;
	}
	public string getCreateDate(){
		return this.CreateDate;
	}
	public string getHabitA(){
		return this.HabitA;
	}
	public bool getBoolHabitA(){
		return StringUtility.StringToBool (this.HabitA);
	}
	public string getHabitB(){
		return this.HabitB;
	}
	public bool getBoolHabitB(){
		return StringUtility.StringToBool (this.HabitB);
	}
	public string getUsedItemVaccine(){
		return this.UsedItemVaccine;
	}
	public void setUsedItemVaccine(){
		this.UsedItemVaccine = "1";
	}
	public bool getBoolUsedItemVaccine(){
		return StringUtility.StringToBool (this.UsedItemVaccine);
	}
	public string getUsedItemAddWeightPill(){
		return this.UsedItemAddWeightPill;
	}
	public void setUsedItemAddWeightPill(){
		this.UsedItemAddWeightPill = "1";
	}
	public bool getBoolUsedItemAddWeightPill(){
		return StringUtility.StringToBool (this.UsedItemAddWeightPill);
	}
	public string getUsedItemAntiGrown(){
		return this.UsedItemAntiGrown;
	}
	public void setUsedItemAntiGrown(){
		this.UsedItemAntiGrown = "1";
	}
	public bool getBoolUsedItemAntiGrown(){
		return StringUtility.StringToBool (this.UsedItemAntiGrown);
	}
	public string getUsedItemHormone(){
		return this.UsedItemHormone;
	}
	public void setUsedItemHormone(){
		this.UsedItemHormone = "1";
	}
	public bool getBoolUsedItemHormone(){
		return StringUtility.StringToBool (this.UsedItemHormone);
	}

	/*
	 * DuckStatus :
	 * 1 Growing
	 * 2 Presentable
	 * 				3.1 - OK
	 * 				3.2 - Sick
	 * 				3.3 - Dirty
	 * 				3.4 - Starve
	 * 				3.5 - Old
	 * */
	public void checkStatusChange(){
		// Does nothing until the current time plus DataMaster.SYS_TIME_DIFF reaches this duck's
		// grow time. For example, a grow time of 10:00:00 and an adjusted now of 10:00:05 gives 5
		// seconds, which is at least 0, so the checks run. After that point, every call repeats
		// the whole block, including the random roll.
		if (System.DateTime.Now.Add(DataMaster.SYS_TIME_DIFF).Subtract (gfc.mpucp.suppose_grow_time [this.getIndex ()]).TotalSeconds >= 0) {				//	1 -> Step2
			
			//		 3.4 - Starve
			if (!(this.getBoolIsStarve () || this.getBoolIsSick () || this.getBoolIsOld ()) && this.getCurrFeedCount () <= 0) {
				// Starving needs zero total feed and no starve, sick or old flag. Each flag change
				// is saved at once through gfc.SaveTmpData.
				this.setIsStarve ();
				gfc.SaveTmpData();
			}
			
			//	3.1 - OK
			if (!(this.getBoolIsStarve () || this.getBoolIsSick () || this.getBoolIsOld ()|| this.getBoolIsOrdinary()) && this.getCurrFeedCount () < int.Parse (this.getBasic ().getDuckMinFeedCount ())) {
				// Runs after the starve check, so a duck that was just marked starving fails this
				// test in the same pass. If the minimum feed count were 3, a total of 2 sets
				// ordinary and a total of 3 does not.
				this.setIsOrdinary ();
				gfc.SaveTmpData();
			}
			
			// 3.5 - Old
			this.checkIsOld();

			//		Shiting Randomize
			if (!this.getBoolIsSick()) {
				// Random.Range with int arguments excludes the upper bound, so the roll falls in 1
				// to DUCK_SHIT_MAX_QUAN minus 1.
				int randomShiting = UnityEngine.Random.Range (1, DataMaster.DUCK_SHIT_MAX_QUAN);
				// More droppings on the field raise the chance. With a maximum of 10 and 4
				// droppings, rolls 1 to 3 pass, which is 3 of the 9 possible values.
				if (randomShiting < gfc.class_shit.getRecordListLength ()) {
					// A vaccinated duck becomes dirty instead of sick, unless it is old, in which
					// case nothing changes. An unvaccinated duck becomes sick. The whole roll is
					// skipped once the duck is sick.
					if (this.getBoolUsedItemVaccine ()) {
						if (!this.getBoolIsOld ()) {
							this.setIsDirty ();
							gfc.SaveTmpData();
						}
					} else {
						this.setIsSick ();
						gfc.SaveTmpData();
					}
				}
			}

			// Set on every pass after the grow time. No SaveTmpData call follows this step.
			this.setIsGrew ();
		}
	}


	// 3.5 - Old
	public void checkIsOld(){
		// Sick or already old ducks are skipped, so a sick duck is never marked old.
		if (!this.getBoolIsSick () && !this.getBoolIsOld ()) {
			DateTime oldTime = gfc.mpucp.getSupposeOldTime (this.getIndex ());
			// The old time minus the adjusted now is zero or negative once that time has come. An
			// old time of 12:00 with an adjusted now of 12:00:01 gives -1, so the duck is marked
			// old.
			if (oldTime.Subtract (System.DateTime.Now.Add(DataMaster.SYS_TIME_DIFF)).TotalSeconds <= 0) {
				this.setIsOld ();
				gfc.SaveTmpData();
			}
		}
	}

	// 获取鸭子展示数值
	public DuckCurrStatus decideDisplayWhatInfo(){
		// Starts from star 0 and skin "00001". The branches below overwrite those values, and name
		// and weight are filled in from the chosen skin.
		DuckCurrStatus duckCurr = new DuckCurrStatus ();
		duckCurr.init (0, "00001", string.Empty, 0);
		int duckBaseWeight = 0;
		int duckAddWeight = 0;

		if (this.getBoolIsDirty () || this.getBoolIsOld () || this.getBoolIsOrdinary () || this.getBoolIsSick () || this.getBoolIsStarve ()) {
			// Only one flag decides the skin, in this priority: sick, old, dirty, starve,
			// ordinary. Only the ordinary case sets a star (1). The other flagged cases keep star
			// 0.
			if (this.getBoolIsSick ()) {
				duckCurr.setCurSkin ("00005");
			} else if (this.getBoolIsOld ()) {
				duckCurr.setCurSkin ("00072");
			} else if (this.getBoolIsDirty ()) {
				duckCurr.setCurSkin ("00006");
			} else if (this.getBoolIsStarve ()) {
				duckCurr.setCurSkin ("00004");
			} else if (this.getBoolIsOrdinary ()) {
				duckCurr.setCurStar (1);
				duckCurr.setCurSkin ("00001");
			}
		} else {
			
			// A healthy duck before its grow time shows skin "00001" with its own rarity. From the
			// grow time on, it shows its own DuckId as the skin.
			if (System.DateTime.Now.Add(DataMaster.SYS_TIME_DIFF).Subtract (gfc.mpucp.suppose_grow_time [this.getIndex ()]).TotalSeconds < 0) {
				duckCurr.setCurStar (int.Parse (this.getBasic ().getDuckRare ()));
				duckCurr.setCurSkin ("00001");
			} else {
				duckCurr.setCurStar (int.Parse (this.getBasic ().getDuckRare ()));
				duckCurr.setCurSkin (this.getDuckId ());
			}
		}
		// The skin string is parsed as a number and reduced by one to get a row position, so
		// "00005" reads row 4. This requires the DuckBasicDetail rows to sit in id order starting
		// at 1.
		duckCurr.setCurName (DataMaster.DuckBasicDetail.getBasicDataList (int.Parse (duckCurr.getCurSkin ()) - 1).getDuckName ());
		// Base weight comes from the displayed skin's row, not the duck's own row. A sick duck
		// therefore starts from the base weight of the "00005" row.
		duckBaseWeight = int.Parse (DataMaster.DuckBasicDetail.getBasicDataList (int.Parse (duckCurr.getCurSkin ()) - 1).getDuckBaseWeight ());

		for (int i = 0; i < this.getDuckFoodListLength (); i++) {
			int foodIndex=i;
			float multipler = 1.0f;
			// The food list holds two runs of FOOD_TOTAL_TYPE_COUNT entries. Slots from that count
			// upward map back to the same food (foodIndex = i - count) and are weighted by
			// WEIGHT_MULTIPLE_WHEN_USED_ITEM. With a count of 5, slot 7 reads food 2 at the
			// multiplier. A list longer than twice the count would index past the food table.
			if(i/DataMaster.FOOD_TOTAL_TYPE_COUNT >=1){
				foodIndex = i - DataMaster.FOOD_TOTAL_TYPE_COUNT;
				multipler = DataMaster.WEIGHT_MULTIPLE_WHEN_USED_ITEM;
			}
			// Each slot adds count times that food's add weight times the multiplier, truncated to
			// int per slot. Three of a food with add weight 20 in the second run, at a multiplier
			// of 1.5, adds 90. Food rows are looked up by position in gfc.class_fdl.
			duckAddWeight += (int)(this.getDuckFoodList (i) * int.Parse (gfc.class_fdl.getRecordList(foodIndex).getFoodAddWeight()) * multipler);
		}

		// The weight is recomputed from the current feed counts on each call. It is never stored
		// on the Duck.
		duckCurr.setCurWeight (duckBaseWeight + duckAddWeight);

		return duckCurr;
	}

}

/// <summary>
/// Value holder that decideDisplayWhatInfo fills and returns. The default skin "0" is replaced by
/// init before anything reads it.
/// </summary>
public class DuckCurrStatus{
	private int CurStar;
	private string CurSkin;
	private string CurName;
	private int CurWeight;

	public DuckCurrStatus(){
		this.CurStar = 0;
		this.CurSkin = "0";
		this.CurName = string.Empty;
		this.CurWeight = 0;
	}

	/*	Loading Data	*/
	public void init(int _CurStar, string _CurSkin, string _CurName, int _CurWeight){
		this.CurStar = _CurStar;
		this.CurSkin = _CurSkin;
		this.CurName = _CurName;
		this.CurWeight = _CurWeight;
	}

	/*	Returns Starts Here	*/
	public int getCurStar(){
		return CurStar;
	}
	public string getCurSkin(){
		return CurSkin;
	}
	public string getCurName(){
		return CurName;
	}
	public int getCurWeight(){
		return CurWeight;
	}

	/*	Sets Starts Here	*/
	public void setCurStar(int _CurStar){
		this.CurStar = _CurStar;
	}
	public void setCurSkin(string _CurSkin){
		this.CurSkin = _CurSkin;
	}
	public void setCurName(string _CurName){
		this.CurName = _CurName;
	}
	public void setCurWeight(int _CurWeight){
		this.CurWeight = _CurWeight;
	}
}

/// <summary>
/// Owns the player's eggs in insertion order. printAllEggData and SetAlphaToList walk that order.
/// </summary>
public class EggRecordList
{
	private ArrayList EggList;

	public EggRecordList ()
	{
		this.EggList = new ArrayList ();
	}

	public void addEggList (EggRecord al)
	{
		this.EggList.Add (al);
	}

	public EggRecord getEggList (int index)
	{
		return (EggRecord)this.EggList [index];
	}

	public int getEggListLength ()
	{
		return this.EggList.Count;
	}

	public void clearEggList ()
	{
		this.EggList.Clear ();
	}

	/// <summary>
	/// Joins each egg's record line and wraps the result in [es] tags. An empty list gives
	/// "[es][/es]".
	/// </summary>
	public string printAllEggData(){
		string eggData = string.Empty;
		for (int i = 0; i < this.getEggListLength (); i++) {
			eggData += this.getEggList(i).printEggRecord();
		}
		
		return "[es]"+eggData+"[/es]";
	}

	/// <summary>
	/// Updates only the first egg whose uuid matches. A uuid with no match changes nothing. A
	/// non-numeric Alpha throws FormatException from int.Parse.
	/// </summary>
	public void SetAlphaToList(string uuid, string Alpha){
		for (int i = 0; i < this.getEggListLength (); i++) {
			if(this.getEggList(i).getEggUuid().Equals (uuid)){
				this.getEggList(i).setCleanAlpha(int.Parse(Alpha));
				break;
			}
		}
	}
}

/// <summary>
/// One egg. Only CleanAlpha is stored as a number; every other field stays the string it was given.
/// </summary>
public class EggRecord
{
	private string EggUuid;
	private string Rare;
	private string CreateDate;
	private string UsedItemSunLight;
	private string UsedItemClearCloth;
	private string UsedNest;
	private string ParentA;
	private string ParentB;
	private string ParentPlayer;
	private string EggTexture;
	private int CleanAlpha;

	public EggRecord (string _EggUuid, string _Rare, string _EggTexture, string _CreateDate, string _UsedItemSunLight, string _UsedItemClearCloth, string _UsedNest, string _ParentA, string _ParentB, string _ParentPlayer, string _CleanAlpha)
	{
		this.EggUuid = _EggUuid;
		this.Rare = _Rare;
		this.CreateDate = _CreateDate;
		this.UsedItemSunLight = _UsedItemSunLight;
		this.UsedItemClearCloth = _UsedItemClearCloth;
		this.UsedNest = _UsedNest;
		this.ParentA = _ParentA;
		this.ParentB = _ParentB;
		this.ParentPlayer = _ParentPlayer;
		this.EggTexture = _EggTexture;
		// Parsed when the egg is constructed, so construction fails on a non-numeric _CleanAlpha.
		this.CleanAlpha = int.Parse (_CleanAlpha);
	}

	/// <summary>
	/// Writes the uuid, the sunlight flag, the cloth flag, the nest and the alpha, such as
	/// "[er]uuid;1;0;nest;255[/er]{#~|}". Rare, texture, dates and parents are not written.
	/// </summary>
	public string printEggRecord(){
		string useItemString = string.Empty;
		useItemString += this.getUsedItemSunLight ()+";";
		useItemString += this.getUsedItemClearCloth ()+";";
		useItemString += this.getUsedNest ()+";";
		useItemString += this.getCleanAlpha ();
		return "[er]"+this.getEggUuid()+";"+useItemString+"[/er]"+"{#~|}";
	}

	public int getCleanAlpha(){
		return this.CleanAlpha;
	}
	public void setCleanAlpha(int Alpha){
		this.CleanAlpha = Alpha;
	}

	public string getEggTexture(){
		return this.EggTexture;
	}
	public string getEggUuid ()
	{
		return this.EggUuid;
	}

	public string getRare ()
	{
		return this.Rare;
	}



	public string getCreateDate ()
	{
		return this.CreateDate;
	}

	public string getUsedItemSunLight ()
	{
		return this.UsedItemSunLight;
	}

	public void setUsedItemSunLight ()
	{
		this.UsedItemSunLight = "1";
	}

	public bool getBoolUsedItemSunLight ()
	{
		return StringUtility.StringToBool (this.UsedItemSunLight);
	}

	public string getUsedItemClearCloth ()
	{
		return this.UsedItemClearCloth;
	}

	public void setUsedItemClearCloth ()
	{
		this.UsedItemClearCloth = "1";
	}

	public bool getBoolUsedItemClearCloth ()
	{
		return StringUtility.StringToBool (this.UsedItemClearCloth);
	}

	public string getUsedNest ()
	{
		return this.UsedNest;
	}

	/// <summary>
	/// Unlike the two item setters, which write "1", the nest takes whatever value the caller
	/// passes.
	/// </summary>
	public void setUsedNest (string _Nest)
	{
		this.UsedNest = _Nest;
	}

	public string getParentA ()
	{
		return this.ParentA;
	}

	public void setParentA (string _ParentA)
	{
		this.ParentA = _ParentA;
	}

	public string getParentB ()
	{
		return this.ParentB;
	}

	public void setParentB (string _ParentB)
	{
		this.ParentB = _ParentB;
	}

	public string getParentPlayer ()
	{
		return this.ParentPlayer;
	}

	public void setParentPlayer (string _ParentPlayer)
	{
		this.ParentPlayer = _ParentPlayer;
	}
}

/// <summary>
/// Food rows kept in load order. decideDisplayWhatInfo uses each position as the food index, so the
/// order must match the duck feed-count slots.
/// </summary>
public class FoodDataList
{
	private ArrayList RecordList;

	public FoodDataList ()
	{
		this.RecordList = new ArrayList ();
	}

	public void addRecordList (FoodData al)
	{
		this.RecordList.Add (al);
	}

	public FoodData getRecordList (int index)
	{
		return (FoodData)this.RecordList [index];
	}

	public int getRecordListLength ()
	{
		return this.RecordList.Count;
	}

	public void clearRecordList ()
	{
		this.RecordList.Clear ();
	}


}

public class FoodData
{
	private string FoodId;
	private string FoodPic;
	private string FoodName;
	private string FoodDesc;
	private string FoodCost;
	/// <summary>
	/// Kept as a string and parsed with int.Parse wherever weight is computed.
	/// </summary>
	private string FoodAddWeight;


	public FoodData (string _FoodId, string _FoodPic, string _FoodName, string _FoodDesc, string _FoodCost, string _FoodAddWeight)
	{
		this.FoodId = _FoodId;
		this.FoodPic = _FoodPic;
		this.FoodName = _FoodName;
		this.FoodDesc = _FoodDesc;
		this.FoodCost = _FoodCost;
		this.FoodAddWeight = _FoodAddWeight;
	}

	public string getFoodId ()
	{
		return this.FoodId;
	}

	public string getFoodPic ()
	{
		return this.FoodPic;
	}

	public string getFoodName ()
	{
		return this.FoodName;
	}

	public string getFoodDesc ()
	{
		return this.FoodDesc;
	}

	public string getFoodCost ()
	{
		return this.FoodCost;
	}

	public string getFoodAddWeight ()
	{
		return this.FoodAddWeight;
	}
}

/// <summary>
/// Account-level state. Money and HoldLimit are ints; the dates and the tutorial flag are strings.
/// </summary>
public class PlayerData
{
	private string Name = string.Empty;
	private int Money;
	private int HoldLimit;
	private string TransferCode = string.Empty;
	private string CreateDate = "0000-00-00 00:00:00";
	private string LastLoginDate = "0000-00-00 00:00:00";
	private string PassedTutorial = "0";
	private int TutorialShit = 0;
	private int TutorialEgg = 0;
	private int TutorialQr = 0;

	private ArrayList AnnounceList;
	private ArrayList ItemSlot;
	private ArrayList InfoList;

	public PlayerData ()
	{
		this.ItemSlot = new ArrayList ();
		this.AnnounceList = new ArrayList ();
		this.InfoList = new ArrayList ();
	}

	/// <summary>
	/// Sets only identity, money, dates and the tutorial flag. HoldLimit, item slots and tutorial
	/// counters keep their current values.
	/// </summary>
	public void init (string _Name, string _Money, string _TransferCode, string _CreateDate = "0000-00-00 00:00:00", string _LastLoginDate = "0000-00-00 00:00:00", string _PassedTutorial = "0")
	{
		this.Name = _Name;
		this.Money = int.Parse (_Money);
		this.TransferCode = _TransferCode;
		this.CreateDate = _CreateDate;
		this.LastLoginDate = _LastLoginDate;
		this.PassedTutorial = _PassedTutorial;
	}

	/// <summary>
	/// Joins item counts with ";" and no trailing separator, so [3,0,1] gives "3;0;1". The
	/// timestamp is the device's DateTime.Now without SYS_TIME_DIFF. Tutorial counters are written
	/// in shit, QR, egg order. Name, transfer code and hold limit are not included.
	/// </summary>
	public string printData(){
		string itemData = string.Empty;
		for(int i = 0; i < this.ItemSlot.Count; i++){
			itemData += this.ItemSlot[i];
			if(i<(this.ItemSlot.Count-1)){
				itemData += ";";
			}
		}
		return "[b][ac]"+DataMaster.KEY+"[/ac][t]"+ConverterUtility.getDateTimeInString(System.DateTime.Now,"yyyy-MM-dd HH:mm:ss")+"[/t][m]"+this.Money+"[/m][i]"+itemData+"[/i][tut]"+this.TutorialShit+";"+this.TutorialQr+";"+this.TutorialEgg+"[/tut][/b]";
	}

	public void addAnnounceList(string al){
		this.AnnounceList.Add (al);
	}
	public string getAnnounceList(int index){
		return (string)this.AnnounceList[index];
	}
	public int getAnnounceListLength(){
		return this.AnnounceList.Count;
	}
	public void clearAnnounceList(){
		this.AnnounceList.Clear ();
	}

	public void addInfoList(string al){
		this.InfoList.Add (al);
	}
	public string getInfoList(int index){
		return (string)this.InfoList[index];
	}
	public int getInfoListLength(){
		return this.InfoList.Count;
	}
	public void clearInfoList(){
		this.InfoList.Clear ();
	}

	public void setHoldLimit(int _HoldLimit){
		// The argument is an amount added to the minimum, and the sum is then clamped. If MIN were
		// 10 and MAX 20, an argument of 3 stores 13, 15 stores 20, and -4 stores 10.
		_HoldLimit = DataMaster.DUCK_CAN_HOLD_SPACE_MIN + _HoldLimit;

		if(_HoldLimit > DataMaster.DUCK_CAN_HOLD_SPACE_MAX)
			_HoldLimit = DataMaster.DUCK_CAN_HOLD_SPACE_MAX;

		if(_HoldLimit < DataMaster.DUCK_CAN_HOLD_SPACE_MIN)
			_HoldLimit = DataMaster.DUCK_CAN_HOLD_SPACE_MIN;

		this.HoldLimit = _HoldLimit;
	}

	/// <summary>
	/// The parameter order is shit, QR, egg, matching the order printData writes.
	/// </summary>
	public void setLocalRecordTutorial(int _TutorialShit, int _TutorialQr, int _TutorialEgg){
		this.TutorialShit = _TutorialShit; this.TutorialEgg = _TutorialEgg; this.TutorialQr = _TutorialQr;
	}
	public int getTutorialShit(){
		return this.TutorialShit;
	}
	public int getTutorialEgg(){
		return this.TutorialEgg;
	}
	public int getTutorialQr(){
		return this.TutorialQr;
	}
	public void addTutorialShit(){
		this.TutorialShit++;
	}
	public void addTutorialEgg(){
		this.TutorialEgg++;
	}
	public void addTutorialQr(){
		this.TutorialQr++;
	}

	public string getPassedTutorial(){
		return this.PassedTutorial;
	}
	public bool getBoolPassedTutorial(){
		return StringUtility.StringToBool (this.PassedTutorial);
	}
	/// <summary>
	/// Stored through BoolToString, so getBoolPassedTutorial reads back whatever form that helper
	/// writes.
	/// </summary>
	public void setPassedTutorial(bool passed){
		this.PassedTutorial = StringUtility.BoolToString (passed);
	}

	public string getCreateDate(){
		return this.CreateDate;
	}

	public string getLastLoginDate(){
		return this.LastLoginDate;
	}

	/// <summary>
	/// Clears the slots first, then parses each entry in order. A non-numeric entry throws and
	/// leaves only the entries before it in place.
	/// </summary>
	public void initItem (string[] items)
	{
		this.clearItemSlot ();
		for (int i = 0; i < items.Length; i++) {
			this.addItemSlot (int.Parse (items [i]));
		}
	}

	public void addItemSlot (int al)
	{
		this.ItemSlot.Add (al);
	}

	public int getItemSlot (int index)
	{
		return (int)this.ItemSlot [index];
	}

	public void setItemSlot (int index, int value)
	{
		this.ItemSlot[index] = value;
	}

	/// <summary>
	/// Adds change to the stored count with no lower or upper limit. A slot holding 2 with change
	/// -1 becomes 1.
	/// </summary>
	public void changeItemSlot(int index, int change){
		this.ItemSlot[index] = (int)this.ItemSlot[index]+change;
	}

	public int getItemSlotLength ()
	{
		return this.ItemSlot.Count;
	}

	public void clearItemSlot ()
	{
		this.ItemSlot.Clear ();
	}

	/// <summary>
	/// The change animation starts before Money is updated, and only when the flow-control object
	/// is present. Money is updated either way, with no floor.
	/// </summary>
	public void changeMoney (int change)
	{
		if (GameObject.Find ("GameFlowControl") != null && GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> () != null) {
			GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ().mpubds.initMoneyChangeAnimation (change,GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ().MainPanel.transform.Find ("MoneyChangeLabel"));
		}
		this.Money += change;
	}

	/// <summary>
	/// Adds one with none of the clamping that setHoldLimit applies.
	/// </summary>
	public void addHoldLimit(){
		this.HoldLimit++;
	}

	public string getName(){
		return this.Name;
	}

	public int getMoney(){
		return this.Money;
	}

	public int getHoldLimit(){
		return this.HoldLimit;
	}

	public string getTransferCode(){
		return this.TransferCode;
	}

	/// <summary>
	/// Counts ducks plus eggs from the flow-control object, so the "GameFlowControl" object must be
	/// present when this is called.
	/// </summary>
	public int getCurrHoldCount(){
		return GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ().class_duck.getDuckListLength()+GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ().class_egg.getEggListLength();
	}
}

/// <summary>
/// Holds one RankRecordList per ranking board, in the order they were added.
/// </summary>
public class RankRecordSys{
	private ArrayList RankList;
	
	public RankRecordSys(){
		this.RankList = new ArrayList();
	}
	
	public void addRankList(RankRecordList al){
		this.RankList.Add (al);
	}
	public RankRecordList getRankList(int index){
		// Uses "as", so an element of another type comes back as null rather than throwing, unlike
		// the casting lists elsewhere.
		return this.RankList [index] as RankRecordList;
	}
	public int getRankListLength(){
		return this.RankList.Count;
	}
	public void clearRankList(){
		this.RankList.Clear ();
	}
}
/// <summary>
/// One ranking board: a description plus its entries in insertion order.
/// </summary>
public class RankRecordList{
	private string RankDesc;
	private ArrayList RecordList;

	public RankRecordList(string _RankDesc){
		this.RecordList = new ArrayList ();
		this.RankDesc = _RankDesc;
	}

	public void addRecordList(RankRecord al){
		this.RecordList.Add (al);
	}
	public RankRecord getRecordList(int index){
		return this.RecordList [index] as RankRecord;
	}
	public int getRecordListLength(){
		return this.RecordList.Count;
	}
	public void clearRecordList(){
		this.RecordList.Clear ();
	}
	public string getRankDesc(){
		return this.RankDesc;
	}
}
/// <summary>
/// One ranking entry. Every field, including position and the self marker, is kept as the string it
/// was given.
/// </summary>
public class RankRecord{
	private string RecordIsMySelf;
	private string RecordRankPos;
	private string RecordPlayerName;
	private string RecordData;
	
	public RankRecord(string _RecordIsMySelf, string _RecordRankPos, string _RecordPlayerName, string _RecordData){
		this.RecordIsMySelf = _RecordIsMySelf;
		this.RecordRankPos = _RecordRankPos;
		this.RecordPlayerName = _RecordPlayerName;
		this.RecordData = _RecordData;
	}
	
	public string getRecordIsMySelf(){
		return this.RecordIsMySelf;
	}
	public string getRecordRankPos(){
		return this.RecordRankPos;
	}
	public string getRecordPlayerName(){
		return this.RecordPlayerName;
	}
	public string getRecordData(){
		return this.RecordData;
	}
}

/// <summary>
/// Sale history in insertion order.
/// </summary>
public class SellRecordList
{
	private ArrayList RecordList;

	public SellRecordList ()
	{
		this.RecordList = new ArrayList ();
	}

	public void addRecordList (SellRecord al)
	{
		this.RecordList.Add (al);
	}

	public SellRecord getRecordList (int index)
	{
		return (SellRecord)this.RecordList [index];
	}

	public int getRecordListLength ()
	{
		return this.RecordList.Count;
	}

	public void clearRecordList ()
	{
		this.RecordList.Clear ();
	}
}

public class SellRecord
{
	private string ProductUUID;
	private string SoldTime;
	private string SoldWeight;
	private string ProductImg;
	private string ProductName;
	private string SoldPrice;
	
	/// <summary>
	/// ProductImg and ProductName are resolved once here, by matching ProductUUID against
	/// DuckBasicDetail duck uuids. findBasicData runs once for each of the two fields.
	/// </summary>
	public SellRecord (string _ProductUUID, string _SoldTime, string _SoldWeight, string _SoldPrice)
	{
		this.ProductUUID = _ProductUUID;
		this.SoldTime = _SoldTime;
		this.SoldWeight = _SoldWeight;
		this.ProductImg = DataMaster.DuckBasicDetail.getBasicDataList (this.findBasicData ()).getDuckId ();
		this.ProductName = DataMaster.DuckBasicDetail.getBasicDataList (this.findBasicData ()).getDuckName ();
		this.SoldPrice = _SoldPrice;
	}
	
	/// <summary>
	/// Compares against getDuckUuid, not getDuckId as Duck.findBasicData does. Returns the first
	/// match, or -1 when none matches.
	/// </summary>
	public int findBasicData(){
		int index = -1;
		
		for (int i = 0; i < DataMaster.DuckBasicDetail.getBasicDataListLength (); i++) {
			if(this.ProductUUID.Equals(DataMaster.DuckBasicDetail.getBasicDataList (i).getDuckUuid ())){
				index = i;
				break;
			}
		}
		
		return index;
	}
	
	public string getProductUUID(){
		return this.ProductUUID;
	}
	public string getSoldTime(){
		return this.SoldTime;
	}
	public string getSoldWeight(){
		return this.SoldWeight;
	}
	public string getProductImg(){
		return this.ProductImg;
	}
	public string getProductName(){
		return this.ProductName;
	}
	public string getSoldPrice(){
		return this.SoldPrice;
	}
}

/// <summary>
/// Dropping positions plus the time of the last dropping action, written out together by
/// printAllShitRecord.
/// </summary>
public class ShitRecord
{
	private ArrayList RecordList;
	/// <summary>
	/// The placeholder string doubles as the "never recorded" marker that haventRecordYet tests.
	/// </summary>
	private string LastShitActionTime = "0000-00-00 00:00:00";

	public ShitRecord ()
	{
		this.RecordList = new ArrayList ();
	}

	public bool haventRecordYet(){
		// An exact string comparison, so any other stored value, even an empty string, counts as
		// recorded.
		if (this.LastShitActionTime.Equals ("0000-00-00 00:00:00")) {
			return true;
		}
		return false;
	}

	public string getLastShitActionTime ()
	{
		return this.LastShitActionTime;
	}

	public void setLastShitActionTime (string _LastShitActionTime)
	{
		this.LastShitActionTime = _LastShitActionTime;
	}

	public void setLastShitActionTime(){
		// Stamps the adjusted time (now plus SYS_TIME_DIFF), the same clock Duck uses for grow and
		// old checks.
		this.LastShitActionTime = ConverterUtility.getDateTimeInString(System.DateTime.Now.Add(DataMaster.SYS_TIME_DIFF),"yyyy-MM-dd HH:mm:ss");
	}

	public void addRecordList (Shit al)
	{
		this.RecordList.Add (al);
	}

	public Shit getRecordList (int index)
	{
		return (Shit)this.RecordList [index];
	}

	public int getRecordListLength ()
	{
		return this.RecordList.Count;
	}

	public void clearRecordList ()
	{
		this.RecordList.Clear ();
	}

	public void removeRecord (Vector3 objectPos)
	{
		int findRecord = -1;

		for (int i = 0; i < getRecordListLength(); i++) {
			// Casting truncates toward zero, so an x of 3.9 matches a stored 3. Z is not compared,
			// and the first match wins.
			if((int)objectPos.x == this.getRecordList(i).getPosX() && (int)objectPos.y == this.getRecordList(i).getPosY()){
				findRecord = i;
				break;
			}
		}
		// With no match, findRecord stays -1 and RemoveAt throws ArgumentOutOfRangeException.
		// Callers must pass the position of a stored dropping.
		this.RecordList.RemoveAt (findRecord);
	}

	/// <summary>
	/// Joins x_y pairs with ";", so two droppings give
	/// "[sh][sht]time[/sht][shit]3_4;5_6[/shit][/sh]". Z is not written.
	/// </summary>
	public string printAllShitRecord(){
		string posRecord = string.Empty;
		for (int i = 0; i < this.getRecordListLength (); i++) {
			posRecord += this.getRecordList(i).getPosX()+"_"+this.getRecordList(i).getPosY();
			if(i < this.getRecordListLength ()-1)
				posRecord += ";";
		}
		
		return "[sh][sht]"+getLastShitActionTime ()+"[/sht][shit]"+posRecord+"[/shit][/sh]";
	}
}

/// <summary>
/// Integer grid position of one dropping. removeRecord matches on PosX and PosY only.
/// </summary>
public class Shit
{
	private int PosX;
	private int PosY;
	private int PosZ;

	public Shit (int _PosX, int _PosY, int _PosZ)
	{
		this.PosX = _PosX;
		this.PosY = _PosY;
		this.PosZ = _PosZ;
	}

	public int getPosX ()
	{
		return this.PosX;
	}

	public int getPosY ()
	{
		return this.PosY;
	}

	public int getPosZ ()
	{
		return this.PosZ;
	}
}

/// <summary>
/// Outer shop list whose entries are ShopCategoryList groups, each holding its own ShopRecord
/// items.
/// </summary>
public class ShopRecordList
{
	private ArrayList RecordList;

	public ShopRecordList ()
	{
		this.RecordList = new ArrayList ();
	}

	public void addRecordList (ShopCategoryList al)
	{
		this.RecordList.Add (al);
	}

	public ShopCategoryList getRecordList (int index)
	{
		return (ShopCategoryList)this.RecordList [index];
	}

	public int getRecordListLength ()
	{
		return this.RecordList.Count;
	}

	public void clearRecordList ()
	{
		this.RecordList.Clear ();
	}
}

public class ShopCategoryList
{
	private ArrayList RecordList;

	public ShopCategoryList ()
	{
		this.RecordList = new ArrayList ();
	}

	public void addRecordList (ShopRecord al)
	{
		this.RecordList.Add (al);
	}

	public ShopRecord getRecordList (int index)
	{
		return (ShopRecord)this.RecordList [index];
	}

	public int getRecordListLength ()
	{
		return this.RecordList.Count;
	}

	public void clearRecordList ()
	{
		this.RecordList.Clear ();
	}
}

/// <summary>
/// One shop item. Cost and Category stay strings and are not parsed here.
/// </summary>
public class ShopRecord
{
	private string Id;
	private string Category;
	private string Name;
	private string Desc;
	private string Cost;

	public ShopRecord (string _Id, string _Category, string _Name, string _Desc, string _Cost)
	{
		this.Id = _Id;
		this.Category = _Category;
		this.Name = _Name;
		this.Desc = _Desc;
		this.Cost = _Cost;
	}

	public string getId ()
	{
		return this.Id;
	}

	public string getCategory ()
	{
		return this.Category;
	}

	public string getName ()
	{
		return this.Name;
	}

	public string getDesc ()
	{
		return this.Desc;
	}

	public string getCost ()
	{
		return this.Cost;
	}
}
