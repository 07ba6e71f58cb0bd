/*
 * Describes a duck type and tracks its sales. DuckBasicData holds the per-duck fields as strings,
 * all set by the constructor. It owns one DuckAtlasData, which records whether the duck has been
 * sold, how many were sold, and the highest money and weight seen. The constructor creates that
 * stats object, and resetDuckAtlas can swap it for a fresh one set to zero.
 */
using System;

public class DuckAtlasData{
	private bool DuckSoldBefore;
	private int DuckSoldQuan;
	private int DuckSoldMaxMoney;
	private int DuckSoldMaxWeight;
	
	public DuckAtlasData(){
		DuckSoldBefore = false;
		DuckSoldQuan = 0;
		DuckSoldMaxMoney = 0;
		DuckSoldMaxWeight = 0;
	}
	
	public void setDuckSoldBefore(){
		DuckSoldBefore = true;
	}
	
	public bool getDuckSoldBefore(){
		return this.DuckSoldBefore;
	}
	
	public int getDuckSoldQuan(){
		return this.DuckSoldQuan;
	}
	
	public int getDuckSoldMaxMoney(){
		return this.DuckSoldMaxMoney;
	}
	
	public int getDuckSoldMaxWeight(){
		return this.DuckSoldMaxWeight;
	}
	
	/// <summary>
	/// Adds one sale by default; any other amount, including a negative one, is added as given.
	/// </summary>
	public void addDuckSoldQuan(int add = 1){
		this.DuckSoldQuan += add;
	}
	
	/// <summary>
	/// Keeps a running maximum: int.Parse throws on null or non-numeric text, and a larger value
	/// replaces the stored one; with 120 stored, "80" leaves 120 and "150" sets 150, while values
	/// of zero or below never replace the starting 0.
	/// </summary>
	public void changeDuckSoldMaxMoney(string cur){
		if(int.Parse(cur) > this.DuckSoldMaxMoney){
			this.DuckSoldMaxMoney = int.Parse(cur);
		}
	}
	
	/// <summary>
	/// Applies the same running-maximum rule to weight.
	/// </summary>
	public void changeDuckSoldMaxWeight(string cur){
		if(int.Parse(cur) > this.DuckSoldMaxWeight){
			this.DuckSoldMaxWeight = int.Parse(cur);
		}
	}
}

public class DuckBasicData{
	private DuckAtlasData DuckAtlas;
	private string DuckId = "0";
	private string DuckName = "0";
	private string DuckDesc = "0";
	private string DuckRare = "0";
	private string DuckExpectGrowTime = "0";
	private string DuckMinFeedCount = "0";
	private string DuckMaxFeedCount = "0";
	private string DuckBaseWeight = "0";
	private string DuckBaseDollar = "0";
	private string DuckHabitFoodA = "0";
	private string DuckHabitFoodB = "0";
	private string DuckUuid = "0";
	
	public DuckBasicData(string _DuckId, string _DuckName, string _DuckDesc, string _DuckRare, string _DuckExpectGrowTime, string _DuckMinFeedCount, string _DuckMaxFeedCount, string _DuckBaseWeight, string _DuckBaseDollar, string _DuckHabitFoodA, string _DuckHabitFoodB, string _DuckUuid){
		DuckId = _DuckId;
		DuckName = _DuckName;
		DuckDesc = _DuckDesc;
		DuckRare = _DuckRare;
		DuckExpectGrowTime = _DuckExpectGrowTime;
		DuckMinFeedCount = _DuckMinFeedCount;
		DuckMaxFeedCount = _DuckMaxFeedCount;
		DuckBaseWeight = _DuckBaseWeight;
		DuckBaseDollar = _DuckBaseDollar;
		DuckHabitFoodA = _DuckHabitFoodA;
		DuckHabitFoodB = _DuckHabitFoodB;
		DuckUuid = _DuckUuid;
		DuckAtlas = new DuckAtlasData();
	}
	
	public DuckAtlasData getDuckAtlas(){
		return this.DuckAtlas;
	}
	
	/// <summary>
	/// Callers still holding the old object from getDuckAtlas no longer see later updates.
	/// </summary>
	public void resetDuckAtlas(){
		DuckAtlas = new DuckAtlasData();
	}
	
	public string getDuckUuid(){
		return this.DuckUuid;
	}
	
	public string getDuckId(){
		return this.DuckId;
	}
	
	public string getDuckName(){
		return this.DuckName;
	}
	
	public string getDuckDesc(){
		return this.DuckDesc;
	}
	
	public string getDuckRare(){
		return this.DuckRare;
	}
	
	public string getDuckExpectGrowTime(){
		return this.DuckExpectGrowTime;
	}
	
	/// <summary>
	/// Converts the stored grow-time string through ConverterUtility.getTimeSpan on every call;
	/// nothing is cached.
	/// </summary>
	public TimeSpan getDuckExpectGrowTimeInTimeSpan(){
		return ConverterUtility.getTimeSpan(this.DuckExpectGrowTime);
	}
	
	public string getDuckMinFeedCount(){
		return this.DuckMinFeedCount;
	}
	
	public string getDuckMaxFeedCount(){
		return this.DuckMaxFeedCount;
	}
	
	public string getDuckBaseWeight(){
		return this.DuckBaseWeight;
	}
	
	public string getDuckBaseDollar(){
		return this.DuckBaseDollar;
	}
	
	public string getDuckHabitFoodA(){
		return this.DuckHabitFoodA;
	}
	
	public string getDuckHabitFoodB(){
		return this.DuckHabitFoodB;
	}
}
