/*
 * Mirrors game state into public string lists every frame, where the Unity Inspector can show
 * them. It lists the uuid of each egg and duck held by the MainPageUseMainFlow component on the
 * GameFlowControl object, plus the temporary buy, feed and duck lists read from DataMaster.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugDataWatcher : MonoBehaviour {
	public static string TestText = "test" + "\n";
	public List<string> tmpDMeat = new List<string>();
	public List<string> tmpDMbuy = new List<string>();
	public List<string> tmpDuck = new List<string>();
	public List<string> tmpShit = new List<string>();
	public List<string> tmpcDuck = new List<string>();
	public List<string> tmpcEgg = new List<string>();
	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
		if( (GameObject.Find("GameFlowControl")!=null) && (GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>()!=null) )
		{
		MainPageUseMainFlow mpufc=GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		// Cleared and rebuilt each frame so that removed eggs or ducks drop out. When
		// GameFlowControl or its component is missing, both lists keep their last contents.
		tmpcEgg.Clear();
		for(int q=0;q<mpufc.class_egg.getEggListLength();q++)
		{
			tmpcEgg.Add(mpufc.class_egg.getEggList(q).getEggUuid());
		}
		tmpcDuck.Clear();
		for(int q=0;q<mpufc.class_duck.getDuckListLength();q++)
		{
			tmpcDuck.Add(mpufc.class_duck.getDuckList(q).getDuckUuid());
		}
		}
		
		tmpDMbuy=DataMaster.TmpBuyItemList;
		tmpDMeat=DataMaster.TmpEatFeedList;
		tmpDuck=DataMaster.DuckTmpData.getTmp();
	}
	private void DeBugCaptureScreen()
	{
		if (Input.GetKeyDown (KeyCode.Space)) {
			if(!System.IO.Directory.Exists("Screenshot"))
			{
				System.IO.Directory.CreateDirectory("Screenshot");
			}
			Application.CaptureScreenshot("Screenshot/Screenshot"+System.DateTime.Now.ToString("yyyyMMddHHmmss")+".png", 5);
		}
	}
	void OnGUI()
	{
	}
}
