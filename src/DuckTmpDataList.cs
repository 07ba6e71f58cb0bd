/*
 * Wraps a list of strings with add, indexed read, count and clear.
 */
using System.Collections.Generic;

/// <summary>
/// Duck tmp data list.
/// </summary>
public class DuckTmpDataList{
	private List<string> Tmp;
	
	public DuckTmpDataList(){
		Tmp = new List<string>();
	}
	
	public void addTmp(string al){
		Tmp.Add(al);
	}
	
	public string getTmp(int index){
		return Tmp[index];
	}
	
	public int getTmpLength(){
		return Tmp.Count;
	}
	
	public void clearTmp(){
		Tmp.Clear();
	}

	/// <summary>
	/// Returns the same list this object uses, so changes made by the caller change its contents.
	/// </summary>
	public List<string> getTmp(){
		return Tmp;
	}
}
