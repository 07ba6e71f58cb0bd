/*
 * Stores DuckBasicData entries in insertion order in an ArrayList and returns them by index;
 * clearing empties the list but leaves the entries themselves unchanged.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Duck basic data list.
/// </summary>
public class DuckBasicDataList{
	private ArrayList BasicDataList;
	
	public DuckBasicDataList(){
		BasicDataList = new ArrayList();
	}

	public void addBasicDataList(DuckBasicData al){
		BasicDataList.Add(al);
	}
	
	public DuckBasicData getBasicDataList(int index){
		return BasicDataList[index] as DuckBasicData;
	}
	
	public int getBasicDataListLength(){
		return BasicDataList.Count;
	}
	
	public void clearBasicDataList(){
		BasicDataList.Clear();
	}
}
