/*
 * Keeps DrawRecord entries in insertion order in an ArrayList and returns them by index; an index
 * outside zero to length minus one throws.
 */
using System.Collections;

/// <summary>
/// Draw record list.
/// </summary>
public class DrawRecordList{
	private ArrayList RecordList;
	
	public DrawRecordList(){
		RecordList = new ArrayList();
	}
	
	public void addRecordList(DrawRecord al){
		RecordList.Add(al);
	}
	
	public DrawRecord getRecordList(int index){
		return RecordList[index] as DrawRecord;
	}
	
	public int getRecordListLength(){
		return RecordList.Count;
	}
	
	public void clearRecordList(){
		RecordList.Clear();
	}
}
