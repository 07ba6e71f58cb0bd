/*
 * Drives the egg incubation panel for one egg, chosen by its index. init loads that egg's record
 * and runs custom. If the egg is already due, custom goes straight to the hatch request. Otherwise
 * it fills the panel and sets RunUpdate, and from then on Update does the work each frame: it
 * recomputes the hatch state, consumes any item dropped on the egg, and refreshes the countdown.
 * Each item use is a two-step exchange: EggUseItem shows a confirmation, and
 * EggUseItemProcessAfterAsking applies the item once the player confirms. delRecord stops the
 * per-frame work and frees the loaded textures.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MainPageUseEggPanelShow : MonoBehaviour
{
	/*--------------/
	 * Declaration */
	public MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	/// <summary>
	/// Egg items 0 to 3 live in player item slots 5 to 8, and the item board child for a slot is at
	/// slot minus 5. For example, item 2 is slot 7 and board child 2.
	/// </summary>
	const int EGG_ITEM_START_WITH_SLOT = 5;
	/// <summary>
	/// These are TweenRotation durations. 1.0 is used when the full incubation time remains and 0.1
	/// when none remains, so the egg rocks faster as hatching nears.
	/// </summary>
	const float EGG_SHAKE_FACTOR_MAX = 0.1f;
	const float EGG_SHAKE_FACTOR_MIN = 1.0f;
	const int TipsContentTotalSentence = 7;
	int TipsContentCount;
	/// <summary>
	/// A value of -1 means no egg or item has been requested. RequestingUseItemIndex is kept
	/// between the confirmation prompt and EggUseItemProcessAfterAsking.
	/// </summary>
	public int RequestingEggIndex, RequestingUseItemIndex;
	public Texture2D DirtyTexture;
	public bool RunUpdate, CanBorn;
	public Animator EGG;
	public EggRecord tmpEggRecord;
	/// <summary>
	/// Half alpha, used for item slots that are used up or out of stock.
	/// </summary>
	Color dimColor = new Color(1, 1, 1, 0.5f);
	Color NorColor = Color.white;
	
	/*--------------/
	 *  Life Cycle */
	// Use this for initialization
	void Start ()
	{
		// Needs a scene object named GameFlowControl that carries MainPageUseMainFlow; without it
		// the lookup throws and every later call on gfc fails.
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.EggPanel;
		initValue();
	}
	
	void initValue()
	{
		RequestingEggIndex = RequestingUseItemIndex = -1;
		TipsContentCount = 0;
		RunUpdate = false;
		CanBorn = false;
	}
	
	public void init(int _RequestingEggIndex)
	{
		RequestingEggIndex = _RequestingEggIndex;
		// tmpEggRecord is read by every display and item method below, so init must run before any
		// of them.
		tmpEggRecord = gfc.class_egg.getEggList(RequestingEggIndex);
		StartCoroutine(custom());
	}
	
	IEnumerator custom()
	{
		TipsContentCount = 0;
		// Resets the dirt-cleaning plane before the state check, so a reopened panel does not keep
		// the previous egg's cleaning.
		targetPanel.transform.Find("TableSprite/EggContainer/DirtyPlane").GetComponent<EggPanelCleanEffect>().init();
		CheckEggStatus();
		// A due egg skips the panel setup entirely and goes straight to the hatch request.
		if(CanBorn)
			yield return StartCoroutine(CallServerSpawnDuck());
		else
		{
			targetPanel.transform.Find("TableSprite/EggAnimPanel").gameObject.SetActive(false);
			yield return StartCoroutine(UpdatePanel());
			gfc.phm.gotoPage((int)MainPageUseMainFlow.pageState.egg, true);
			gfc.phm.showPanel(false, false, false, false, string.Empty);
			targetPanel.transform.Find("TableSprite/EggContainer").gameObject.SetActive(true);
			UpdateTipsContent();
			// This is set last, so Update only starts polling once the textures are loaded and the
			// page is showing.
			RunUpdate = true;
		}
	}
	
	IEnumerator UpdatePanel()
	{
		// The item slots are refreshed first so their stock and used state is correct before the
		// waits for image loading.
		ItemUsed_SunLight();
		ItemUsed_ClearCloth();
		ItemUsed_Nest();
		targetPanel.transform.Find("BottomPanel/BottomBgSprite/Label").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_egg_panel_other_player_name_begin_text")+tmpEggRecord.getParentPlayer()+LanguageSetting.getString("main_page_egg_panel_other_player_name_end_text");
		// The five image loads run one after another, and each waits for the previous one; the
		// coroutine ends only when all are loaded.
		yield return StartCoroutine(LoadWWWUtility.loadImg("duck/"+tmpEggRecord.getParentA(), targetPanel.transform.Find("TableSprite/ParentFrameLSprite/Scroll View/Texture").GetComponent<UITexture>()));
		yield return StartCoroutine(LoadWWWUtility.loadImg("duck/"+tmpEggRecord.getParentB(), targetPanel.transform.Find("TableSprite/ParentFrameRSprite/Scroll View/Texture").GetComponent<UITexture>()));
		yield return StartCoroutine(LoadWWWUtility.loadImg("egg/"+tmpEggRecord.getEggTexture(),
			targetPanel.transform.Find("TableSprite/EggContainer/EggTexture").GetComponent<UITexture>()));
		yield return StartCoroutine(LoadWWWUtility.loadImg("egg/"+tmpEggRecord.getEggTexture()+"down",
			targetPanel.transform.Find("TableSprite/EggAnimPanel/EggDown").GetComponent<UITexture>()));
		yield return StartCoroutine(LoadWWWUtility.loadImg("egg/"+tmpEggRecord.getEggTexture()+"up",
			targetPanel.transform.Find("TableSprite/EggAnimPanel/EggDown/EggUp").GetComponent<UITexture>()));
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(RunUpdate)
		{
			// The hatch check runs every frame, so the rest of this block sees a current CanBorn.
			CheckEggStatus();
			
			CheckEggContainer();
			PrintOutTimer();
			// This is started every frame but does work only once CanBorn is true. At that point
			// it clears RunUpdate, so the hatch request is made once.
			StartCoroutine(CallServerSpawnDuck());
		}
		AnimStatusCheck();
	}
	
	/// <summary>
	/// Re-entered by the TimeCountDownUtility callback. Each call shows sentence TipsContentCount
	/// and schedules the next one, so the tips cycle without polling.
	/// </summary>
	public void UpdateTipsContent()
	{
		if(!CanBorn)
		{
			targetPanel.transform.Find("TopPanel/TopBgSprite/TipsLabel").GetComponent<UILabel>().text = 
				LanguageSetting.getString("main_page_egg_panel_tips_text_"+TipsContentCount);
			// Sentences 0 to 6 are shown, each for 3 seconds; the last one stays because no new
			// timer is added after it.
			if(TipsContentCount < TipsContentTotalSentence - 1)
			{
				// A new timer component is added on each call. delRecord destroys the pending one
				// so the callback cannot fire after the panel closes.
				targetPanel.transform.Find("TopPanel/TopBgSprite/TipsLabel").gameObject.AddComponent<TimeCountDownUtility>().init(3, new Action(UpdateTipsContent));
				TipsContentCount++;
			}
		}
		else
		{
			targetPanel.transform.Find("TopPanel/TopBgSprite/TipsLabel").GetComponent<UILabel>().text = string.Empty;
		}
	}
	
	public IEnumerator delRecord()
	{
		// This is cleared first so that Update stops reading the panel while its textures are
		// being released.
		RunUpdate = false;
		
		ReleaseImg( targetPanel.transform.Find("TableSprite/ParentFrameLSprite/Scroll View/Texture") );
		ReleaseImg( targetPanel.transform.Find("TableSprite/ParentFrameRSprite/Scroll View/Texture") );
		ReleaseImg( targetPanel.transform.Find("TableSprite/EggContainer/EggTexture") );
		
		ReleaseImg( targetPanel.transform.Find("TableSprite/NestTexturePanel/NestTexture") );
		ReleaseImg( targetPanel.transform.Find("TableSprite/EggAnimPanel/EggDown") );
		ReleaseImg( targetPanel.transform.Find("TableSprite/EggAnimPanel/EggDown/EggUp") );
		
		targetPanel.transform.Find("FlashPanel").gameObject.SetActive(false);
		if( targetPanel.transform.Find("TopPanel/TopBgSprite/TipsLabel").gameObject.GetComponent<TimeCountDownUtility>() != null )
			Destroy(targetPanel.transform.Find("TopPanel/TopBgSprite/TipsLabel").gameObject.GetComponent<TimeCountDownUtility>());
		
		yield return null;
	}
	
	/// <summary>
	/// Destroys the texture object and then clears the reference, so the UITexture does not point
	/// at a destroyed asset. The Transform must carry a UITexture.
	/// </summary>
	void ReleaseImg(Transform trans)
	{
		Destroy(trans.GetComponent<UITexture>().mainTexture);
		trans.GetComponent<UITexture>().mainTexture = null;
	}
	
	/*---------------------------/
	 * Using Item Event Handler */
	public bool CheckDraggingItemToEgg()
	{
		bool result = false;
		Transform ItemBoard = targetPanel.transform.Find("BottomPanel/ItemBoardPanel/ItemBoard");
		for(int k=0; k < ItemBoard.childCount; k++)
		{
			for(int i=0; i < ItemBoard.GetChild(k).childCount; i++)
			{
				if(ItemBoard.GetChild(k).GetChild(i).name.Contains("(Clone)"))
				{
					result = true;
					break;
				}
			}
			if(result)
				break;
		}
		return result;
	}
	
	/// <summary>
	/// WaitToEggBorn is passed the egg's uuid and its clean alpha as a string.
	/// </summary>
	IEnumerator CallServerSpawnDuck()
	{
		if(CanBorn)
		{
			RunUpdate = false;
			yield return StartCoroutine( gfc.ienum_action.WaitToEggBorn(tmpEggRecord.getEggUuid(), tmpEggRecord.getCleanAlpha().ToString()) );
		}
	}
	
	public void SaveDirtyImg()
	{
	}
	
	/*----------------/
	 * Animation UI */
	void CheckEggContainer()
	{
		
		// Only the newest child of the grid is handled each frame, so several drops are consumed
		// one per frame.
		Transform ItemContainer = targetPanel.transform.Find("TableSprite/EggContainer/Grid");
		if(ItemContainer.childCount > 0)
		{
			if(!CanBorn)
			{
				// Children named like Item_2 give item index 2. Other names, or any drop after the
				// egg is due, are just destroyed.
				string[] NameArray = SplitUtility.SplitString(ItemContainer.GetChild(ItemContainer.childCount-1).name, "_");
				if(NameArray[0].Equals("Item"))
				{
					RequestingUseItemIndex = int.Parse(NameArray[1]);
					EggUseItem(RequestingUseItemIndex);
				}
			}
			Destroy(ItemContainer.GetChild(ItemContainer.childCount-1).gameObject);
		}
	}
	
	void PrintOutTimer()
	{
		if(CanBorn)
		{
			// The text between [ff0000] and [-] is drawn in red by the label's color tags. It
			// shows 00:00 once the egg is due.
			targetPanel.transform.Find("TopPanel/TopBgSprite/TimeLabel").GetComponent<UILabel>().text = "[ff0000]"+LanguageSetting.getString("main_page_egg_panel_time_counter_label_text")+" 00:00[-]";
		}
		else
		{
			targetPanel.transform.Find("TopPanel/TopBgSprite/TimeLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_egg_panel_time_counter_label_text")+" "+
				ConverterUtility.getStringOfTimeSpan(gfc.mpucp.getEggNowSubtractCreateDate(RequestingEggIndex), "colon_min_second");
		}
	}
	
	/// <summary>
	/// A positive time since the hatch date means the egg is due. Otherwise the remaining seconds
	/// (-secondsPastHatch) set the rocking speed, taken from the range between full incubation time
	/// and zero.
	/// </summary>
	void CheckEggStatus()
	{
		int secondsPastHatch = (int)gfc.mpucp.getEggNowSubtractCreateDate(RequestingEggIndex).TotalSeconds;
		if(secondsPastHatch > 0)
		{
			CanBorn = true;
		}
		else
		{
			CanBorn = false;
			targetPanel.transform.Find("TableSprite/EggContainer").GetComponent<TweenRotation>().duration =
				ConverterUtility.Remap(-secondsPastHatch, 
					DataMaster.EGG_INCUBATE_REQUIRE_MINUTE * 60, 
					0, 
					EGG_SHAKE_FACTOR_MIN, EGG_SHAKE_FACTOR_MAX);
		}
	}
	
	void EggUseItem(int itemIndex)
	{
		// The stock check comes before anything else, so an out-of-stock item only shows a message
		// and never sets a pending confirmation.
		int itemSlot = EGG_ITEM_START_WITH_SLOT + itemIndex;
		if(DataMaster.PlayerData.getItemSlot(itemSlot) <= 0)
		{
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_egg_panel_use_item_but_not_enough_text"));
			return;
		}
		
		switch(itemIndex)
		{
		case 0:
			if(!tmpEggRecord.getBoolUsedItemSunLight())
			{
				// This marks which confirmation is pending, so the confirm handler elsewhere knows
				// to call EggUseItemProcessAfterAsking.
				gfc.phm.setWhichConfirmActionIsWaiting("use_item_asking_confirm");
				gfc.phm.showPanel(false, false, false, true, LanguageSetting.getString("main_page_egg_panel_asking_use_item_text")+
					"\n[ff0000]"+gfc.class_shoprl.getRecordList(1).getRecordList(itemIndex).getName()+"[-]?");
			}
			else
			{
				gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_egg_panel_use_item_item_used_text"));
			}
			break;
		case 1:
			if(!tmpEggRecord.getBoolUsedItemClearCloth())
			{
				gfc.phm.setWhichConfirmActionIsWaiting("use_item_asking_confirm");
				gfc.phm.showPanel(false, false, false, true, LanguageSetting.getString("main_page_egg_panel_asking_use_item_text")+
					"\n[ff0000]"+gfc.class_shoprl.getRecordList(1).getRecordList(itemIndex).getName()+"[-]?");
			}
			else
			{
				gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_egg_panel_use_item_item_used_text"));
			}
			break;
		case 2:
			// Nest items 2 and 3 share one nest field on the record, and "-1" means no nest yet,
			// so either nest blocks the other.
			if(tmpEggRecord.getUsedNest().Equals("-1") )
			{
				gfc.phm.setWhichConfirmActionIsWaiting("use_item_asking_confirm");
				gfc.phm.showPanel(false, false, false, true, LanguageSetting.getString("main_page_egg_panel_asking_use_item_text")+
					"[ff0000]"+gfc.class_shoprl.getRecordList(1).getRecordList(itemIndex).getName()+"[-]? "+
					LanguageSetting.getString("main_page_egg_panel_asking_use_nest_text")+"[ff0000]"+
					gfc.class_shoprl.getRecordList(1).getRecordList(itemIndex+1).getName()+"[-]");
			}
			else
			{
				gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_egg_panel_use_item_item_used_text"));
			}
			break;
		case 3:
			if(tmpEggRecord.getUsedNest().Equals("-1") )
			{
				gfc.phm.setWhichConfirmActionIsWaiting("use_item_asking_confirm");
				gfc.phm.showPanel(false, false, false, true, LanguageSetting.getString("main_page_egg_panel_asking_use_item_text")+
					"[ff0000]"+gfc.class_shoprl.getRecordList(1).getRecordList(itemIndex).getName()+"[-]? "+
					LanguageSetting.getString("main_page_egg_panel_asking_use_nest_text")+"[ff0000]"+
					gfc.class_shoprl.getRecordList(1).getRecordList(itemIndex-1).getName()+"[-]");
			}
			else
			{
				gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_egg_panel_use_item_item_used_text"));
			}
			break;
		}
		
	}
	
	/// <summary>
	/// Uses the index that CheckEggContainer stored when the prompt was shown. Each case takes one
	/// item from its slot, marks the egg record, redraws the slot and saves. Indices outside 0 to 3
	/// do nothing.
	/// </summary>
	public void EggUseItemProcessAfterAsking()
	{
		int itemSlot = EGG_ITEM_START_WITH_SLOT + RequestingUseItemIndex;
		switch(RequestingUseItemIndex)
		{
		case 0:
			DataMaster.PlayerData.changeItemSlot(itemSlot, -1);
			tmpEggRecord.setUsedItemSunLight();
			ItemUsed_SunLight();
			gfc.EggPanel.GetComponent<UIPlaySound>().Play();
			gfc.SaveTmpData();
			break;
		case 1:
			DataMaster.PlayerData.changeItemSlot(itemSlot, -1);
			tmpEggRecord.setUsedItemClearCloth();
			ItemUsed_ClearCloth();
			gfc.SaveTmpData();
			break;
		case 2:
		case 3:
			DataMaster.PlayerData.changeItemSlot(itemSlot, -1);
			// The shop record id of the chosen nest is stored, and ItemUsed_Nest later builds the
			// nest image path from it.
			tmpEggRecord.setUsedNest(gfc.class_shoprl.getRecordList(1).getRecordList(RequestingUseItemIndex).getId());
			ItemUsed_Nest();
			gfc.SaveTmpData();
			break;
		}
	}
	
	/// <summary>
	/// A slot is tinted dim and its collider is turned off when stock is zero or the item is
	/// already in use. So only in-stock, unused items can be dragged.
	/// </summary>
	void ItemSlotDisplayHandle(Transform ItemSlotTransform, string stateLabel, int itemQuan, bool TurnOn)
	{
		ItemSlotTransform.Find("StateLabel").GetComponent<UILabel>().text = stateLabel;
		ItemSlotTransform.GetChild(0).GetComponent<UITexture>().color = TurnOn ? dimColor : ( itemQuan==0 ? dimColor : NorColor );
		ItemSlotTransform.GetChild(0).GetComponent<BoxCollider>().enabled= !(itemQuan==0 ? true : TurnOn ? true : false );
		ItemSlotTransform.Find("QuanLabel").GetComponent<UILabel>().text = itemQuan.ToString();
	}
	
	void ItemUsed_SunLight()
	{
		if(tmpEggRecord.getBoolUsedItemSunLight())
		{
			ItemUsed_component_SunLight(true, LanguageSetting.getString("main_page_egg_panel_item_used_text"));
		}
		else
		{
			ItemUsed_component_SunLight(false, string.Empty);
		}
	}
	
	void ItemUsed_component_SunLight(bool lightSourceTurnOn, string stateLabel)
	{
		int itemSlot = 5;
		int itemQuan = DataMaster.PlayerData.getItemSlot(itemSlot);
		// With itemSlot 5, this is board child 0.
		Transform itemSlotTransform = targetPanel.transform.Find("BottomPanel/ItemBoardPanel/ItemBoard").GetChild(itemSlot-EGG_ITEM_START_WITH_SLOT);
		targetPanel.transform.Find("TableSprite/LightTexturePanel/LightTexture").gameObject.SetActive(lightSourceTurnOn);
		ItemSlotDisplayHandle(itemSlotTransform, stateLabel, itemQuan, lightSourceTurnOn);
	}
	
	void ItemUsed_ClearCloth()
	{
		if(tmpEggRecord.getBoolUsedItemClearCloth())
		{
			ItemUsed_component_ClearCloth(true, LanguageSetting.getString("main_page_egg_panel_item_used_text"));
		}
		else
		{
			ItemUsed_component_ClearCloth(false, string.Empty);
		}
	}
	
	void ItemUsed_component_ClearCloth(bool TurnOn, string stateLabel)
	{
		int itemSlot = 6;
		int itemQuan = DataMaster.PlayerData.getItemSlot(itemSlot);
		Transform itemSlotTransform = targetPanel.transform.Find("BottomPanel/ItemBoardPanel/ItemBoard").GetChild(itemSlot-EGG_ITEM_START_WITH_SLOT);
		ItemSlotDisplayHandle(itemSlotTransform, stateLabel, itemQuan, TurnOn);
	}
	
	/// <summary>
	/// Both nest slots always get the same state, because one egg holds at most one nest.
	/// </summary>
	void ItemUsed_Nest()
	{
		if(!tmpEggRecord.getUsedNest().Equals("-1"))
		{
			ItemUsed_component_Nest(7, true, LanguageSetting.getString("main_page_egg_panel_item_used_text"));
			ItemUsed_component_Nest(8, true, LanguageSetting.getString("main_page_egg_panel_item_used_text"));
		}
		else
		{
			ItemUsed_component_Nest(7, false, string.Empty);
			ItemUsed_component_Nest(8, false, string.Empty);
		}
		// The previous nest texture is freed before a new load is started. The load is not
		// awaited.
		ReleaseImg( targetPanel.transform.Find("TableSprite/NestTexturePanel/NestTexture") );
		StartCoroutine(LoadWWWUtility.loadImg("nest/"+tmpEggRecord.getUsedNest(), 
			targetPanel.transform.Find("TableSprite/NestTexturePanel/NestTexture").GetComponent<UITexture>()));
	}
	
	void ItemUsed_component_Nest(int slot, bool TurnOn, string stateLabel)
	{
		int itemSlot = slot;
		int itemQuan = DataMaster.PlayerData.getItemSlot(itemSlot);
		Transform itemSlotTransform = targetPanel.transform.Find("BottomPanel/ItemBoardPanel/ItemBoard").GetChild(itemSlot-EGG_ITEM_START_WITH_SLOT);
		ItemSlotDisplayHandle(itemSlotTransform, stateLabel, itemQuan, TurnOn);
	}
	
	/// <summary>
	/// Collects every file in the save directory whose name contains "egg_". A file is kept only if
	/// its name equals "egg_" plus an egg's uuid with dots turned to underscores; all the others
	/// are deleted. For example, uuid "a.b" keeps "egg_a_b".
	/// </summary>
	void DeleteUselessDirtyTexture()
	{
		DirectoryInfo Dir = new DirectoryInfo(SaveAndLoadUtility.pathForFileSteamUse("", true));
		FileInfo[] Files = Dir.GetFiles("*");
		ArrayList DLCList = new ArrayList();
		foreach(FileInfo CurFile in Files)
		{
			if(CurFile.Name.Contains("egg_"))
			{
				List<string> fileEntry = new List<string>();
				fileEntry.Add(CurFile.Name);
				fileEntry.Add(CurFile.FullName);
				// The third entry is the keep flag; the matching loop below sets it to FOUND.
				fileEntry.Add("NOT_FOUND");
				DLCList.Add(fileEntry);
			}
		}
		for(int i=0; i < DLCList.Count; i++)
		{
			List<string> fileEntry = DLCList[i] as List<string>;
			for(int j=0; j < gfc.class_egg.getEggListLength(); j++)
			{
				Debug.Log(i+": "+fileEntry[0]+"| EggUuidNameReplace: "+EggUuidNameReplace(gfc.class_egg.getEggList(j).getEggUuid()));
				if(fileEntry[0].Equals("egg_"+EggUuidNameReplace(gfc.class_egg.getEggList(j).getEggUuid())))
				{
					fileEntry[2] = "FOUND";
					Debug.Log("DLC_Dirty_Texture: FOUND");
					break;
				}
			}
			
		}
		for(int i=0; i < DLCList.Count; i++)
		{
			List<string> fileEntry = DLCList[i] as List<string>;
			if(fileEntry[2] == "NOT_FOUND")
			{
				File.Delete(fileEntry[1]);
			}
		}
	}
	/// <summary>
	/// Replaces every dot with an underscore.
	/// </summary>
	string EggUuidNameReplace(string str)
	{
		return str.Replace(".", "_");
	}
	
	public IEnumerator InitBornAnimation()
	{
		// Input stays blocked through the whole animation. MainPageUseGotDuckShow turns the block
		// off again in its finish method.
		gfc.setBlockPanel(true);
		
		yield return StartCoroutine(UpdatePanel());
		
		// Swaps the static egg for the two-part cracking egg, whose halves were loaded by
		// UpdatePanel.
		targetPanel.transform.Find("TableSprite/EggContainer").gameObject.SetActive(false);
		targetPanel.transform.Find("TableSprite/EggAnimPanel").gameObject.SetActive(true);
		gfc.phm.gotoPage(PageState.PAGE_INCUBATE_GOT_DUCK, true);
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		
		yield return new WaitForSeconds(0.2f);
		targetPanel.transform.Find("FlashPanel").gameObject.SetActive(true);
		// The flash tween is reset before it plays, so it restarts on every hatch.
		targetPanel.transform.Find("FlashPanel/Texture").GetComponent<TweenColor>().ResetToBeginning();
		targetPanel.transform.Find("FlashPanel/Texture").GetComponent<TweenColor>().PlayForward();
		PlayEGG();
		yield return new WaitForSeconds(2);
		// Opens the got-duck panel after the two-second animation; its data must already be set
		// through setData.
		gfc.mpugus.init(string.Empty);
	}
	
	void PlayEGG()
	{
		EGG.SetBool("PlayEggAnim", false);
		EGG.SetBool("PlayEggAnim", true);
	}
	
	void AnimStatusCheck()
	{
	}
	
	/// <summary>
	/// Called from MainPageUseGotDuckShow.finish when that panel was opened from the egg hatch. It
	/// refreshes the draw data and returns to the main page.
	/// </summary>
	public void bornFinish()
	{
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		gfc.mpubds.updateAfterDraw();
		gfc.phm.gotoPage(PageState.PAGE_MAIN, true);
		gfc.phm.showPanel(false, false, false, false, string.Empty);
	}
}
