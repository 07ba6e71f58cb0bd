/// <summary>
/// Holds one draw entry: pool id, title, description and cost, all stored as strings, set only by
/// the constructor and read back through getters.
/// </summary>
public class DrawRecord{
	private string DrawPoolId = null;
	private string DrawTitle = null;
	private string DrawDesc = null;
	private string DrawCost = null;
	
	public DrawRecord(string _DrawPoolId, string _DrawTitle, string _DrawDesc, string _DrawCost){
		DrawPoolId = _DrawPoolId;
		DrawTitle = _DrawTitle;
		DrawDesc = _DrawDesc;
		DrawCost = _DrawCost;
	}

	public string getDrawPoolId(){
		return this.DrawPoolId;
	}
	
	public string getDrawTitle(){
		return this.DrawTitle;
	}
	
	public string getDrawDesc(){
		return this.DrawDesc;
	}
	
	public string getDrawCost(){
		return this.DrawCost;
	}
}
