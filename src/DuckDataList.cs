/*
 * Holds Duck objects in an ArrayList, accessed by index, and joins the feed record of every duck
 * into one string.
 */
using System.Collections;

/// <summary>
/// Duck data list.
/// </summary>
public class DuckDataList{
	private ArrayList DuckList;
	
	public DuckDataList(){
		DuckList = new ArrayList();
	}

	public void addDuckList(Duck al){
		DuckList.Add(al);
	}
	
	public void removeDuckList(int index){
		DuckList.RemoveAt(index);
	}
	
	public Duck getDuckList(int index){
		return DuckList[index] as Duck;
	}
	
	public int getDuckListLength(){
		return DuckList.Count;
	}
	
	public void clearDuckList(){
		DuckList.Clear();
	}
	
	/// <summary>
	/// Appends each duck's printFeedRecord in list order between [tds] tags; an empty list yields
	/// "[tds][/tds]".
	/// </summary>
	public string printAllFeedData(){
		string feedData = string.Empty;
		for(int i = 0; i < getDuckListLength(); i++){
			feedData += getDuckList(i).printFeedRecord();
		}
		return "[tds]" + feedData + "[/tds]";
	}
}
