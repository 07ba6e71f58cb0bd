/*
 * Runs a step-by-step tutorial overlay on the main page. The script is chosen by a set number from
 * 0 to 4, and each set's steps are hard-coded. A script fills six parallel lists with one entry
 * per step: title, body text, board position, a five-int mask record, a finger record, and a flag
 * saying whether a specific spot must be tapped. init shows the step at count by passing those
 * entries to gfc.mputts, the mask creator, the finger pointer and a repositioned front button,
 * then runs step-specific side actions for set 0. gfc.mputts calls SentenceShowFinish back, which
 * advances count and re-enters init until the last step fades the panel and TurnOffTutor records
 * completion and saves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPageUseTutorialShow : MonoBehaviour {

	/// <summary>
	/// Assigned in Start from the object named GameFlowControl, so a value set in the Inspector is
	/// replaced when the scene starts.
	/// </summary>
	public MainPageUseMainFlow gfc;

	/// <summary>
	/// Taken from gfc.TutorialPanel in Start. TutorialMask, FingerPointer and the FrontButton used
	/// in handleFrontBtn are all children of this panel.
	/// </summary>
	public GameObject targetPanel;
	public TutorialMaskCreator tmc;
	public GameObject FingerPointer;

	/// <summary>
	/// These four lists and the two ArrayLists below form one table indexed by count. Each step
	/// appends exactly one item to every one of them, so they must keep equal lengths or init will
	/// index past the end of a shorter list.
	/// </summary>
	public List<string> tut_titles;
	public List<bool> tut_need_click_specific_place;
	public List<string> tut_contents;
	public List<Vector3> tut_board_pos;
	
	
	/// <summary>
	/// Each element is an int[5]. Element 0 is turned into a bool for tmc.init. handleFrontBtn uses
	/// elements 3 and 4 as a width and height and elements 1 and 2 as an offset from fixed values,
	/// so 1 to 4 describe a rectangle.
	/// </summary>
	private ArrayList mask_details;
	/// <summary>
	/// Each element is an ArrayList holding a bool (whether the finger pointer is shown) and then a
	/// Vector3 (its local position). init unboxes both with direct casts, so the order and types
	/// must match.
	/// </summary>
	private ArrayList finger_details;
	
	/// <summary>
	/// Zero-based index of the step now on screen. It is reset to 0 only when init switches to a
	/// different set; SentenceShowFinish raises it by one per finished sentence.
	/// </summary>
	public int count;
	
	/// <summary>
	/// Starts at -1 and returns to -1 in TurnOffTutor. Because every real set number differs from
	/// -1, the next init after either point always rebuilds the lists and restarts at step 0.
	/// </summary>
	public int tutorial_set;

	/// <summary>
	/// Set to true by SentenceShowFinish only after the last step of a set finishes, and set back
	/// to false when init loads a new set.
	/// </summary>
	public bool finish;

	/// <summary>
	/// When true, SentenceShowFinish neither advances nor ends the tutorial. In this class it is
	/// set only at set 0 step 10, and cleared only when init loads a different set.
	/// </summary>
	public bool need_wait_for_server;

	/// <summary>
	/// Both start false in Start. Of the two, only the set 2 flag is set here, and only in
	/// TurnOffTutor.
	/// </summary>
	public bool specialToggleFor2_Read;
	public bool specialToggleFor3_Read;

	void Start () {
		// Lookups by name and child path. If the object or child is missing or lacks the
		// component, these lines throw and the fields stay unset.
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		targetPanel = gfc.TutorialPanel;
		tmc = targetPanel.transform.Find ("TutorialMask").GetComponent<TutorialMaskCreator> ();
		FingerPointer = targetPanel.transform.Find ("FingerPointer").gameObject;
		// -1 matches no tutorial set, so the first init call with 0 to 4 always takes the rebuild
		// branch.
		tutorial_set = -1;
		count = 0;
		finish = false;
		need_wait_for_server = false;
		specialToggleFor2_Read = false;
		specialToggleFor3_Read = false;
	}

	/// <summary>
	/// Doubles as "start a set" and "show the current step". A different set number rebuilds the
	/// lists and resets count to 0. The same number keeps the lists and count, which is how
	/// SentenceShowFinish moves to the next step. Only 0 to 4 fill the lists; any other number
	/// leaves them empty, and the indexing below then throws.
	/// </summary>
	public void init(int _tutorial_set){
		// Compared against the set already loaded. TurnOffTutor resets it to -1, so replaying a
		// set that has finished still rebuilds it from the start.
		if (_tutorial_set != tutorial_set) {
			// Fresh list instances replace the old ones rather than clearing them, because the
			// builder methods only append.
			tut_titles = new List<string>();
			tut_contents = new List<string>();
			mask_details = new ArrayList ();
			tut_board_pos = new List<Vector3>();
			finger_details = new ArrayList();
			tut_need_click_specific_place = new List<bool>();
			// Picks the script. Only 0 to 4 are handled; another value leaves all six lists empty.
			if(_tutorial_set == 0){
				tutorial_0();
			}else if(_tutorial_set == 1){
				tutorial_1();
			}else if(_tutorial_set == 2){
				tutorial_2();
			}else if (_tutorial_set == 3){
				tutorial_3();
			}else if(_tutorial_set == 4){
				tutorial_4();
			}
			// Reset after building, so a new set always opens at its first step, even if the
			// previous set stopped partway or was waiting for the server.
			count = 0;
			finish = false;
			need_wait_for_server = false;
		}
		// Stored after the rebuild check, so the comparison above sees the previously loaded set.
		tutorial_set = _tutorial_set;
		// Restores full opacity, so a panel faded out by the TweenAlpha in TutFinish shows fully
		// when a later tutorial starts.
		targetPanel.GetComponent<UIPanel> ().alpha = 1;
		targetPanel.SetActive (true);
		// SentenceShowFinish is handed over as the callback. That callback is the only path in
		// this class that advances count or finishes the set.
		gfc.mputts.init (tut_board_pos[count], tut_contents[count], tut_need_click_specific_place[count], SentenceShowFinish);
		// Element 0 of the int[5] goes through ToString and StringUtility.StringToBool to become
		// the bool argument; elements 1 to 4 pass straight through. For set 0 step 7 the record
		// {1,302,12,180,84} yields the flag from "1" and then 302, 12, 180, 84.
		tmc.init(StringUtility.StringToBool((mask_details[count] as int[])[0].ToString()), (mask_details[count] as int[])[1], (mask_details[count] as int[])[2], (mask_details[count] as int[])[3], (mask_details[count] as int[])[4]);
		// The finger record is unpacked by position: index 0 cast to bool, index 1 cast to
		// Vector3.
		handleFinger((bool)(finger_details[count] as ArrayList)[0], (Vector3)(finger_details[count] as ArrayList)[1]);
		handleTitleLabel ();
		handleFrontBtn ();
		// flow runs last, after the finger, title and front button are set for the step. This lets
		// the special-case methods override the position that handleFinger has just applied.
		flow ();
	}

	/// <summary>
	/// Only toggles visibility and sets the position. Tween enable states changed by the specialFor
	/// methods are left as they were, so they carry into later steps.
	/// </summary>
	void handleFinger(bool needFinger, Vector3 pos)
	{
		FingerPointer.SetActive (needFinger);
		FingerPointer.transform.localPosition = pos;
	}

	void handleTitleLabel()
	{

		// The label is looked up by path on every step, not cached; the path must exist under the
		// panel.
		targetPanel.transform.Find ("Button/Background/TitleLabel").GetComponent<UILabel> ().text = tut_titles [count];
	}
	
	void handleFrontBtn()
	{
		// Only steps that require a tap on a specific place move and resize FrontButton. On other
		// steps it keeps whatever position and size the last such step gave it.
		if (tut_need_click_specific_place[count]) 
		{
			// Centre of the mask rectangle in panel coordinates, using integer division for the
			// halves. For set 0 step 7, {1,302,12,180,84} gives x = -(483 - 302 - 90) = -91 and y
			// = 640 - 12 - 42 = 586. For step 9, {1,180,758,605,180} gives x = -(483 - 180 - 302)
			// = -1 and y = 640 - 758 - 90 = -208.
			int _x = -(483 - (mask_details[count] as int[])[1] - (mask_details[count] as int[])[3] / 2);
			int _y = (640 - (mask_details[count] as int[])[2] - (mask_details[count] as int[])[4] / 2);
			targetPanel.transform.Find ("FrontButton").transform.localPosition = new Vector3 (_x, _y, 0);
			// The collider is sized to the mask's width and height (elements 3 and 4) with zero
			// depth, so the tappable area covers the same rectangle that the front button is
			// centred on.
			targetPanel.transform.Find ("FrontButton").GetComponent<BoxCollider> ().size = new Vector3 ((mask_details [count] as int[]) [3], (mask_details [count] as int[]) [4], 0);
		}
	}

	/// <summary>
	/// Callback passed to gfc.mputts.init. For set 1, which has two steps: at count 0, 0 + 1 &lt;
	/// 2, so count becomes 1 and init re-shows. At count 1, 2 &lt; 2 fails, so finish is set and
	/// the fade starts.
	/// </summary>
	private void SentenceShowFinish(){
		// While waiting for the server, a finished sentence is ignored, so the tutorial stays on
		// the current step until the flag is cleared.
		if (!need_wait_for_server) {
			if (count + 1 < tut_contents.Count) {
				count += 1;
				// Re-entry with the same set number keeps the lists and the new count, so init
				// only redraws.
				init (tutorial_set);
			} else {
				finish = true;
				TutFinish ();
			}
		}
	}
	
	/// <summary>
	/// Side effects tied to step indexes of set 0; the other sets have none. Each index matches an
	/// entry position in tutorial_0, for example 14 is the dragging-food step whose finger starts
	/// at (-273,-525). Reordering or inserting steps in tutorial_0 shifts these indexes.
	/// </summary>
	private void flow(){
		if (tutorial_set == 0) {
			if (count == 4){
				specialForAtlas();
			}else if (count == 5){
				gfc.phm.gotoPage (PageState.PAGE_MAIN, false);
			}else if (count == 8){
				gfc.mpuds.updatePanel();
			}else if (count == 10){
				// The wait flag is raised before handleDrawBehavior is called, so a sentence that
				// finishes while that call is pending does not advance past step 10.
				need_wait_for_server = true;
				gfc.mpuds.handleDrawBehavior(null, 2);
			}else if (count == 12){
				// Steps 5, 12, 27 and 36 all call gotoPage with PAGE_MAIN and false; step 12 first
				// calls mpugus.finish(false).
				gfc.mpugus.finish(false);
				gfc.phm.gotoPage(PageState.PAGE_MAIN, false);
			}else if (count == 14){
				specialForFeeding();
			}else if (count == 17){
				specialForPointingDuck();
			}else if (count == 18){
				gfc.mpugdds.init(0);
			}else if (count == 23){
				gfc.mpugdds.finish();
			}else if (count == 24){
				gfc.mpuiss.updatePanel(-1, true);
			}else if (count == 26){
				gfc.mpuiss.updateToNext();
			}else if (count == 27){
				gfc.phm.gotoPage (PageState.PAGE_MAIN, false);
			}else if (count == 29){
				specialForUsingItem();
			}else if (count == 34){
				gfc.mpustocks.updatePanel();
			}else if (count == 36){
				gfc.phm.gotoPage (PageState.PAGE_MAIN, false);
			}else if (count == 39){
				specialForTeachingSell();
			}
		}
	}

	/// <summary>
	/// Runs while set 0 is on step 4. It calls gfc.mpuas.updateToNext and passes itself to a new
	/// TimeCountDownUtility with the value 1, so it keeps repeating until the guard fails. Each
	/// pass adds another TimeCountDownUtility component to the panel.
	/// </summary>
	public void specialForAtlas(){
		// The guard is what ends the repetition: once count moves past 4 or the set changes, the
		// callback does nothing.
		if (tutorial_set == 0 && count == 4){
			gfc.mpuas.updateToNext();
			targetPanel.AddComponent<TimeCountDownUtility> ().init (1, specialForAtlas);
		}
	}

	/// <summary>
	/// Animates the finger in a loop from (-273,-525) to the first child of gfc.DuckPanel while set
	/// 0 is on step 14. It then re-arms itself with the value 1.5 through TimeCountDownUtility.
	/// </summary>
	public void specialForFeeding(){
		if (tutorial_set == 0 && count == 14) {
			// Both tweens are disabled before their endpoints are changed. TweenScale stays off,
			// so only the position moves.
			FingerPointer.GetComponent<TweenScale>().enabled = false;
			FingerPointer.GetComponent<TweenPosition>().enabled = false;
			FingerPointer.GetComponent<TweenPosition>().from = new Vector3(-273,-525,0);
			// The target is read on each pass, so the tween follows the first child of DuckPanel
			// if that child's local position changes between passes.
			FingerPointer.GetComponent<TweenPosition>().to = gfc.DuckPanel.transform.GetChild(0).transform.localPosition;
			FingerPointer.GetComponent<TweenPosition>().style = TweenPosition.Style.Loop;
			FingerPointer.GetComponent<TweenPosition>().enabled = true;
			// ResetToBeginning puts the tween back at its from point before PlayForward, so every
			// pass starts the path again at (-273,-525).
			FingerPointer.GetComponent<TweenPosition>().ResetToBeginning();
			FingerPointer.GetComponent<TweenPosition>().PlayForward();
			targetPanel.AddComponent<TimeCountDownUtility> ().init (1.5f, specialForFeeding);
		}
	}

	/// <summary>
	/// Same looping finger animation as specialForFeeding, but it starts from (-275,425), the step
	/// 29 finger position. flow calls it only at step 29, yet its guard also accepts 30, so the
	/// loop keeps running through step 30 until count reaches 31.
	/// </summary>
	public void specialForUsingItem(){
		if (tutorial_set == 0) {
			if (count == 29 || count == 30) {
				FingerPointer.GetComponent<TweenScale> ().enabled = false;
				FingerPointer.GetComponent<TweenPosition> ().enabled = false;
				FingerPointer.GetComponent<TweenPosition> ().from = new Vector3 (-275, 425, 0);
				FingerPointer.GetComponent<TweenPosition> ().to = gfc.DuckPanel.transform.GetChild (0).transform.localPosition;
				FingerPointer.GetComponent<TweenPosition> ().style = TweenPosition.Style.Loop;
				FingerPointer.GetComponent<TweenPosition> ().enabled = true;
				FingerPointer.GetComponent<TweenPosition> ().ResetToBeginning ();
				FingerPointer.GetComponent<TweenPosition> ().PlayForward ();
				targetPanel.AddComponent<TimeCountDownUtility> ().init (1.5f, specialForUsingItem);
			}
		}
	}

	/// <summary>
	/// Reverses the direction of the other finger loops. It moves from the first child of DuckPanel
	/// to (290,385) while set 0 is on step 39, then re-arms itself with the value 1.5.
	/// </summary>
	public void specialForTeachingSell(){
		if (tutorial_set == 0 && count == 39) {
			FingerPointer.GetComponent<TweenScale> ().enabled = false;
			FingerPointer.GetComponent<TweenPosition> ().enabled = false;
			FingerPointer.GetComponent<TweenPosition> ().from = gfc.DuckPanel.transform.GetChild (0).transform.localPosition;
			FingerPointer.GetComponent<TweenPosition> ().to = new Vector3 (290, 385, 0);
			FingerPointer.GetComponent<TweenPosition> ().style = TweenPosition.Style.Loop;
			FingerPointer.GetComponent<TweenPosition> ().enabled = true;
			FingerPointer.GetComponent<TweenPosition> ().ResetToBeginning ();
			FingerPointer.GetComponent<TweenPosition> ().PlayForward ();
			targetPanel.AddComponent<TimeCountDownUtility> ().init (1.5f, specialForTeachingSell);
		}
	}

	/// <summary>
	/// Keeps the finger fixed on the first child of DuckPanel with only TweenScale running while
	/// set 0 is on step 17. It re-arms with the value 1 and moves the finger from the zero position
	/// that handleFinger set for that step.
	/// </summary>
	public void specialForPointingDuck(){
		if (tutorial_set == 0 && count == 17) {
			FingerPointer.GetComponent<TweenScale> ().enabled = true;
			FingerPointer.GetComponent<TweenPosition> ().enabled = false;
			// The position is set directly rather than tweened, because TweenPosition was just
			// disabled.
			FingerPointer.transform.localPosition = gfc.DuckPanel.transform.GetChild (0).transform.localPosition;
			targetPanel.AddComponent<TimeCountDownUtility> ().init (1, specialForPointingDuck);
		}
	}
	
	/// <summary>
	/// Starts the fade-out only if the panel's TweenAlpha is not already running. This keeps a
	/// second call from restarting the fade and registering TurnOffTutor again.
	/// </summary>
	void TutFinish(){
		if (!targetPanel.GetComponent<TweenAlpha> ().enabled) 
		{
			targetPanel.GetComponent<TweenAlpha> ().enabled = true;
			targetPanel.GetComponent<TweenAlpha> ().ResetToBeginning ();
			targetPanel.GetComponent<TweenAlpha> ().PlayForward ();
			// TurnOffTutor runs when the fade ends, so completion is recorded and the panel hidden
			// only after the fade finishes.
			targetPanel.GetComponent<TweenAlpha> ().SetOnFinished (TurnOffTutor);


		}
	}

	/// <summary>
	/// Records which guide was completed and saves it. Set 2 sets only a local flag and writes
	/// nothing to player data.
	/// </summary>
	void TurnOffTutor(){
		// Each set number maps to one PlayerData call or flag. A set outside 0 to 4 falls through
		// all branches, but the data is still saved below.
		if (tutorial_set == 0) {
			DataMaster.PlayerData.setPassedTutorial(true);
		} else if (tutorial_set == 1) {
			DataMaster.PlayerData.addTutorialShit();
		}else if (tutorial_set == 2) {
			specialToggleFor2_Read = true;
		}else if (tutorial_set == 3) {
			DataMaster.PlayerData.addTutorialQr();
		}else if (tutorial_set == 4) {
			DataMaster.PlayerData.addTutorialEgg();
		}
		// Saves after the completion mark is updated, so the saved data includes it.
		gfc.SaveTmpData();
		// Returning to -1 means any later init rebuilds its lists and starts at step 0, even for
		// the set just finished.
		tutorial_set = -1;
		targetPanel.SetActive (false);
	}

	/// <summary>
	/// Set 0, the main tutorial, with 42 steps at indexes 0 to 41. Several indexes are referenced
	/// by flow and the specialFor methods, so its order matters. A step with an all-zero mask
	/// record and a false finger record shows only the text board.
	/// </summary>
	void tutorial_0(){
		tut_titles.Add ("新手教學");
		tut_contents.Add ("歡迎來到一個暫時乜都沒有嘅鴨場");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("新手教學");
		tut_contents.Add ("但您可以改變一切");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("新手教學");
		tut_contents.Add ("您嘅目標就只有一個");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("新手教學");
		tut_contents.Add ("就係成為世界頂尖嘅鴨農。");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("新手教學");
		tut_contents.Add ("1至72隻唔同嘅鴨已經排列好喺圖鑑\n入邊，等待您嚟收服！");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		
		tut_titles.Add ("鴨入手方法(一)");
		tut_contents.Add ("正所謂「凡事起頭難」");
		tut_board_pos.Add (new Vector3(0, 0, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(一)");
		tut_contents.Add ("就等我教您點開始啦");
		tut_board_pos.Add (new Vector3(0, 0, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		// Index 7 is the first step that requires a tap on a specific place. Its mask record both
		// positions the mask and, through handleFrontBtn, centres and sizes FrontButton.
		tut_titles.Add ("鴨入手方法(一)");
		tut_contents.Add ("萬物起源就喺呢喥");
		tut_board_pos.Add (new Vector3 (0, 350, 0));
		mask_details.Add(new int[5]{1,302,12,180,84});
		finger_details.Add (new ArrayList (){true, new Vector3(-21,525,0)});
		tut_need_click_specific_place.Add (true);
		
		tut_titles.Add ("鴨入手方法(一)");
		tut_contents.Add ("您可以從世界各地進口不同而又騎呢嘅鴨種，前題喺你要有錢");
		tut_board_pos.Add (new Vector3 (0, -430, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		// Index 9 also requires a tap on the marked rectangle. The step after it, index 10, is
		// where flow raises need_wait_for_server.
		tut_titles.Add ("鴨入手方法(一)");
		tut_contents.Add ("宜家就試吓買隻C級鴨，睇吓買到啲咩嘢番嚟啦");
		tut_board_pos.Add (new Vector3 (0, -430, 0));
		mask_details.Add (new int[5]{1,180,758,605,180});
		finger_details.Add (new ArrayList (){true, new Vector3(200,-277,0)});
		tut_need_click_specific_place.Add (true);
		
		// Index 10: entering this step calls handleDrawBehavior(null, 2) and blocks advancing
		// until need_wait_for_server is cleared.
		tut_titles.Add ("鴨入手方法(一)");
		tut_contents.Add ("恭喜您獲得第一隻鴨仔");
		tut_board_pos.Add (new Vector3 (0, -430, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		// Index 11 requires a tap inside {390,750,180,95}. Finishing it leads to index 12, where
		// flow finishes mpugus and returns to the main page.
		tut_titles.Add ("鴨入手方法(一)");
		tut_contents.Add ("按「返回」回到鴨場");
		tut_board_pos.Add (new Vector3 (0, -363, 0));
		mask_details.Add (new int[5]{1,390,750,180,95});
		finger_details.Add (new ArrayList (){true, new Vector3(69,-218,0)});
		tut_need_click_specific_place.Add (true);
		
		tut_titles.Add ("關於餵食");
		tut_contents.Add ("飼養鴨仔咁就梗係要餵嘢俾佢地食");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於餵食");
		tut_contents.Add ("呢喥提供共8款嘢食，佢地大約２至４小時就會肚餓");
		tut_board_pos.Add (new Vector3 (0, -350, 0));
		mask_details.Add (new int[5]{1,130,1060,710,100});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		// Index 14: the finger record (-273,-525) matches the from point that specialForFeeding
		// loops from.
		tut_titles.Add ("關於餵食");
		tut_contents.Add ("只要選擇其中一種食物，將其拖曳到目標嘅鴨再放手，在確認餵食後就可以了");
		tut_board_pos.Add (new Vector3 (0, 350, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){true, new Vector3(-273,-525,0)});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於餵食");
		tut_contents.Add ("部份鴨仔會偏食，唔係樣樣都食，都幾難服侍");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於餵食");
		tut_contents.Add ("餓親佢地嘅話會亂嘈");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		// Index 17 shows the finger at zero, and specialForPointingDuck then moves it onto the
		// first child of DuckPanel.
		tut_titles.Add ("關於餵食");
		tut_contents.Add ("飢餓度及其他詳情資料可以撳一吓鴨仔去查閱");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){true, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成長");
		tut_contents.Add ("隻鴨仔嘅詳情資料內容都係呢喥");
		tut_board_pos.Add (new Vector3 (0, -460, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成長");
		tut_contents.Add ("鴨仔成長到一定時間才會成為成年鴨及改變樣貌");
		tut_board_pos.Add (new Vector3 (0, -90, 0));
		mask_details.Add (new int[5]{1,220,300,200,220});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成長");
		tut_contents.Add ("宜家鴨仔還在幼年期，會成長到咩樣嘅鴨都係未知之數");
		tut_board_pos.Add (new Vector3 (0, -90, 0));
		mask_details.Add (new int[5]{1,220,300,200,220});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成長");
		tut_contents.Add ("請好好服侍佢地，唔係嘅話鴨仔就可能會因照顧不善而從原來的級數下跌");
		tut_board_pos.Add (new Vector3 (0, -460, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成長");
		tut_contents.Add ("所以請記住級數愈高嘅鴨就愈難照顧成為目標級數嘅成年鴨");
		tut_board_pos.Add (new Vector3 (0, -460, 0));
		mask_details.Add (new int[5]{1,430,305,250,50});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於道具");
		tut_contents.Add ("為咗提升鴨仔嘅成長質素");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於道具");
		tut_contents.Add ("您可以購買各種不同嘅道具");
		tut_board_pos.Add (new Vector3 (0, -460, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於道具");
		tut_contents.Add ("道具有分為俾鴨仔用或俾鴨蛋用");
		tut_board_pos.Add (new Vector3 (0, -460, 0));
		mask_details.Add (new int[5]{1,380,320,200,50});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於道具");
		tut_contents.Add ("您只要按需要用錢買就得");
		tut_board_pos.Add (new Vector3 (0, -460, 0));
		mask_details.Add (new int[5]{1,380,320,200,50});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於道具");
		tut_contents.Add ("買完之後回到鴨場");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於道具");
		tut_contents.Add ("左上角將會顯示您現在所持有（俾鴨仔用）道具嘅數量");
		tut_board_pos.Add (new Vector3 (0, 350, 0));
		mask_details.Add (new int[5]{1,130,110,360,100});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		// Index 29: the finger position (-275,425) matches the from point of specialForUsingItem.
		tut_titles.Add ("關於道具");
		tut_contents.Add ("如要使用，您只需要拖曳道具到目標鴨仔就能使用");
		tut_board_pos.Add (new Vector3 (0, -460, 0));
		mask_details.Add (new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){true, new Vector3(-275,425,0)});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於道具");
		tut_contents.Add ("不過要注意，部分道具需要鴨仔未成長前就要使用或愈早用愈有更佳效果");
		tut_board_pos.Add (new Vector3 (0, -460, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成年後");
		tut_contents.Add ("最後...");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成年後（生蛋）");
		tut_contents.Add ("當鴨仔成為成年鴨後，都會有一次的生蛋機會");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成年後（生蛋）");
		tut_contents.Add ("即係呢個遊戲第二個獲得鴨仔的方法");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成年後（生蛋）");
		tut_contents.Add ("撳「入貨」入邊...");
		tut_board_pos.Add (new Vector3 (0, -460, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成年後（生蛋）");
		tut_contents.Add ("「生蛋繁殖」就會啟動生蛋程序");
		tut_board_pos.Add (new Vector3 (0, -460, 0));
		mask_details.Add (new int[5]{1,200,868,565,140});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成年後（生蛋）");
		tut_contents.Add ("不過生蛋條件需要一隻成年鴨，所以暫時唔教您住，遲吓再教");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成年後");
		tut_contents.Add ("另外，當鴨仔成為成年鴨後，您可以決定鴨仔命運");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成年後");
		tut_contents.Add ("您可以同佢長相廝守，直至終老或出賣佢地");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		// Index 39 shows the finger, which specialForTeachingSell then animates from the duck
		// toward (290,385).
		tut_titles.Add ("關於成年後（出賣）");
		tut_contents.Add ("將要賣嘅鴨拖曳到UFO就可以將隻騎呢怪賣俾外星人");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){true, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("關於成年後（出賣）");
		tut_contents.Add ("賣得合時嘅話格價仲會高好多呢！");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add (new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		// Final step, index 41. Finishing it makes SentenceShowFinish set finish and start the
		// fade.
		tut_titles.Add ("新手教學");
		tut_contents.Add ("是次新手教學教完，向成為世界級頂尖嘅鴨農嘅理想出發啦！");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
	}

	/// <summary>
	/// Set 1, two text-only steps. TurnOffTutor records it with addTutorialShit.
	/// </summary>
	void tutorial_1(){
		tut_titles.Add ("清理便便");
		tut_contents.Add ("便便出現了，地方的鴨仔需要清便便！鴨仔掂到便便就好大機會終身變病鴨！");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("清理便便");
		tut_contents.Add ("便便需要定期清理，點擊便便就可以將其清除！");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
	}

	/// <summary>
	/// Set 2, ten steps. Exactly one step comes from the QrCodeUsed branch, so the step count is
	/// the same either way.
	/// </summary>
	void tutorial_2(){
		tut_titles.Add ("鴨入手方法(二) 條件");
		tut_contents.Add ("想生蛋？教您點用啦～");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		// These records set element 0 to 1 with a zero rectangle. No step here requires a specific
		// tap, so handleFrontBtn leaves FrontButton unchanged.
		mask_details.Add(new int[5]{1,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 條件");
		tut_contents.Add ("生蛋需要以下條件:");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{1,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 條件");
		tut_contents.Add ("條件１：您需要有一位朋友");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{1,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);


		tut_titles.Add ("鴨入手方法(二) 條件");
		tut_contents.Add ("條件２：嗰位朋友需要有玩呢個遊戲，如果無，您可以邀請朋友玩呀～");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{1,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 條件");
		tut_contents.Add ("條件３：雙方各需要一隻未生過蛋而且又係成年嘅鴨，如果無，請加油努力！");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{1,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 條件");
		tut_contents.Add ("條件４：雙方都各有一個吉位可以養鴨");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{1,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);

		// Master.QrCodeUsed is read when the lists are built. A change after init has loaded this
		// set takes effect only when the set is rebuilt.
		if (Master.QrCodeUsed) {
			tut_titles.Add ("鴨入手方法(二) 條件");
			tut_contents.Add ("達到以上條件便可以透過QR CODE掃瞄通訊進行生蛋");
			tut_board_pos.Add (new Vector3 (0, -404, 0));
			mask_details.Add (new int[5]{1,0,0,0,0});
			finger_details.Add (new ArrayList (){false, Vector3.zero});
			tut_need_click_specific_place.Add (false);
		} else {
			tut_titles.Add ("鴨入手方法(二) 條件");
			tut_contents.Add ("達到以上條件便可以透過輸入密碼進行生蛋");
			tut_board_pos.Add (new Vector3 (0, -404, 0));
			mask_details.Add (new int[5]{1,0,0,0,0});
			finger_details.Add (new ArrayList (){false, Vector3.zero});
			tut_need_click_specific_place.Add (false);
		}
		
		tut_titles.Add ("鴨入手方法(二) 條件");
		tut_contents.Add ("雙方所選擇的鴨級數會影響蛋嘅稀有度");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		
		tut_titles.Add ("鴨入手方法(二) 條件");
		tut_contents.Add ("而每隻鴨，只有一次生蛋機會，請好好把握");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		
		tut_titles.Add ("鴨入手方法(二) 條件");
		tut_contents.Add ("透過通訊生蛋所生出嚟嘅鴨仔喺成長後，比起買番嚟嘅鴨，更易成為超稀有鴨！");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
	}

	/// <summary>
	/// Set 3, eleven steps whichever branch runs: two shared steps, three from the branch, then six
	/// shared steps. TurnOffTutor records it with addTutorialQr.
	/// </summary>
	void tutorial_3(){
		tut_titles.Add ("鴨入手方法(二) 通訊");
		tut_contents.Add ("您入到嚟呢喥，即係表示您已經有一隻成年嘅鴨");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 通訊");
		tut_contents.Add ("通訊分為「發訊方」及「受訊方」");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		// Both branches use the same mask rectangles in the same order, {200,367,565,140} and then
		// {200,568,565,140} twice. Only the text differs between them.
		if (Master.QrCodeUsed) {
			tut_titles.Add ("鴨入手方法(二) 通訊");
			tut_contents.Add ("按下「發訊方」會在螢幕上產生一個通訊用的二維碼");
			tut_board_pos.Add (new Vector3 (0, -404, 0));
			mask_details.Add (new int[5]{1,200,367,565,140});
			finger_details.Add (new ArrayList (){false, Vector3.zero});
			tut_need_click_specific_place.Add (false);
			
			tut_titles.Add ("鴨入手方法(二) 通訊");
			tut_contents.Add ("按下「受訊方」會啟動手機上的攝影裝置");
			tut_board_pos.Add (new Vector3 (0, -404, 0));
			mask_details.Add (new int[5]{1,200,568,565,140});
			finger_details.Add (new ArrayList (){false, Vector3.zero});
			tut_need_click_specific_place.Add (false);
			
			tut_titles.Add ("鴨入手方法(二) 通訊");
			tut_contents.Add ("請受訊者授權本應用程式打開手機上的攝影裝置");
			tut_board_pos.Add (new Vector3 (0, -404, 0));
			mask_details.Add (new int[5]{1,200,568,565,140});
			finger_details.Add (new ArrayList (){false, Vector3.zero});
			tut_need_click_specific_place.Add (false);
		} else {
			tut_titles.Add ("鴨入手方法(二) 通訊");
			tut_contents.Add ("按下「發訊方」會在螢幕上產生兩項密碼");
			tut_board_pos.Add (new Vector3 (0, -404, 0));
			mask_details.Add (new int[5]{1,200,367,565,140});
			finger_details.Add (new ArrayList (){false, Vector3.zero});
			tut_need_click_specific_place.Add (false);
			
			tut_titles.Add ("鴨入手方法(二) 通訊");
			tut_contents.Add ("按下「受訊方」的話便需要輸入兩項資料");
			tut_board_pos.Add (new Vector3 (0, -404, 0));
			mask_details.Add (new int[5]{1,200,568,565,140});
			finger_details.Add (new ArrayList (){false, Vector3.zero});
			tut_need_click_specific_place.Add (false);
			
			tut_titles.Add ("鴨入手方法(二) 通訊");
			tut_contents.Add ("即是輸入「發訊方」的資料便可以");
			tut_board_pos.Add (new Vector3 (0, -404, 0));
			mask_details.Add (new int[5]{1,200,568,565,140});
			finger_details.Add (new ArrayList (){false, Vector3.zero});
			tut_need_click_specific_place.Add (false);
		}
		tut_titles.Add ("鴨入手方法(二) 通訊");
		tut_contents.Add ("兩方邊個做發訊方或受訊方係無分別的，所以唔洗爭");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 通訊");
		tut_contents.Add ("只要兩位其中一方做「發訊方」而另一方做「受訊方」就得嫁啦～");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 通訊");
		tut_contents.Add ("揀好後再根據螢幕上的指示做...");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 通訊");
		tut_contents.Add ("完成後，理應雙方都會獲得一隻蛋");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 通訊");
		tut_contents.Add ("孵化方法，容後再談。");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 通訊");
		tut_contents.Add ("事不宜遲，揀好通訊角色，試試佢啦！");
		tut_board_pos.Add (new Vector3 (0, -404, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
	}

	/// <summary>
	/// Set 4, seven steps. TurnOffTutor records it with addTutorialEgg.
	/// </summary>
	void tutorial_4(){
		tut_titles.Add ("鴨入手方法(二) 孵蛋");
		tut_contents.Add ("鴨蛋將會係成功生蛋後3分鐘內孵化成鴨仔");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 孵蛋");
		tut_contents.Add ("畫面嘅左下方會顯示當前您所擁有嘅鴨蛋");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		// The same rectangle is used for two consecutive steps, so the mask stays in place while
		// the text changes.
		mask_details.Add (new int[5]{1,130,960,375,100});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 孵蛋");
		tut_contents.Add ("撳落去可以檢視鴨蛋嘅情況");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add (new int[5]{1,130,960,375,100});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 孵蛋");
		tut_contents.Add ("您可以在生蛋前係商店買定鴨蛋用嘅設備去節省時間");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);

		tut_titles.Add ("鴨入手方法(二) 孵蛋");
		tut_contents.Add ("再將道具拖曳並使用到您覺得需要落重注嘅鴨蛋上");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 孵蛋");
		tut_contents.Add ("當時間夠嘅時間，鴨蛋就會根據您嘅照料情況孵化成鴨仔");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
		
		tut_titles.Add ("鴨入手方法(二) 孵蛋");
		tut_contents.Add ("請施展一切嘅奶力去確保隻鴨蛋可以Keep住孵化成目標級數嘅鴨仔");
		tut_board_pos.Add (new Vector3 (0, -256, 0));
		mask_details.Add(new int[5]{0,0,0,0,0});
		finger_details.Add (new ArrayList (){false, Vector3.zero});
		tut_need_click_specific_place.Add (false);
	}

}
