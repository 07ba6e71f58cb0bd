/*
 * Drives one duck on the main page: random wandering inside a movement box, clamping while
 * dragged, growth-stage scaling, speech bubbles with voice clips, and applying food or items
 * dropped onto its grid. The duck's list index comes from the number after "_" in the GameObject
 * name and is used against gfc.class_duck and gfc.mpucp, so those entries must exist before Start.
 * FixedUpdate does all per-step work unless gfc.mpusells.StopAI is set. renewdialog builds two
 * arrays in step, with localized lines in one and their keys in the other. TalkingDuck shows a
 * line and plays the sound looked up by its key.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class MainPageUseDuckAI : MonoBehaviour 
{
	private MainPageUseMainFlow gfc;
	private int Direction;
	private int Movement;
	private int LastMove;
	public float LastX;
	public float LastY;
	public float NextX;
	public float NextY;
	private bool Draging;
	
	/// <summary>
	/// Seconds left before the next idle action is picked.
	/// </summary>
	private float TimeLeft = 3.0f;
	public UIGrid grid;
	private bool talkbool = false;
	/// <summary>
	/// Bubble display time. The first bubble raised by the talk timer stays 30 s, and the value is
	/// reset to 3 once that bubble closes.
	/// </summary>
	private float talkTime = 30;
	public GameObject TalkPic;
	public GameObject TalkLabel;
	private float NextTalkTime = 10;
	/// <summary>
	/// Stays -1 until Start parses it from the object name.
	/// </summary>
	public int DuckNum = -1;
	/// <summary>
	/// Holds the localized line for each slot. TalkDialogtext holds the key for the same slot,
	/// which PlayDuckSay uses for the sound.
	/// </summary>
	private string[] TalkDialog = new string[0];
	public string[] TalkDialogtext = new string[0];
	
	/// <summary>
	/// Number of dialog keys in each category. renewdialog uses key suffixes 0 to count-1.
	/// </summary>
	private int NormalDialog = 30;
	private int HungryDialog = 3;
	private int FullDialog = 3;
	private int ShitDialog = 4;
	private int OldDialog = 3;
	private int DirtyDialog = 3;
	private int SickDialog = 3;
	private int StarveDialog = 3;
	private bool state_starve = false;
	private bool state_shit = false;

	/// <summary>
	/// Distance within which a walking duck snaps onto its target.
	/// </summary>
	private float DEVIATION = 10;
	
	void Start ()
	{
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		NextX = transform.localPosition.x;
		NextY = transform.localPosition.y;

		// Random.Range on ints excludes the upper bound. With a range of -300 to 300, x is 0 to
		// 599, so NextX is between -299 and 300.
		int x = Random.Range (0, (int)(gfc.H_MovementRangeMax - gfc.H_MovementRangeMin));
		int y = Random.Range (0, (int)(gfc.V_MovementRangeMax - gfc.V_MovementRangeMin));
		NextX = gfc.H_MovementRangeMax - x;
		NextY = gfc.V_MovementRangeMax - y;
		// z always copies y here and in the other position writes.
		transform.localPosition = new Vector3 (NextX, NextY, NextY);

		// A whole number from 1 to 29 seconds before the first talk check.
		NextTalkTime = Random.Range (1, 30);

		string[] duck_number = SplitUtility.SplitString (name, "_");
		DuckNum = int.Parse (duck_number [1]);

		renewdialog ();

		// Every time an animation starts, the skeleton returns to its setup pose so leftover slot
		// or bone state from the previous animation is cleared.
		GetComponent<SkeletonAnimation>().state.Start += delegate(Spine.AnimationState state, int trackIndex) {
			SkeletonSetup();
		};

		gfc.class_duck.getDuckList (DuckNum).checkStatusChange ();
		SetSkin (gfc.class_duck.getDuckList (DuckNum).decideDisplayWhatInfo ().getCurSkin ());
	}

	private void SkeletonSetup()
	{
		GetComponent<SkeletonAnimation> ().skeleton.SetToSetupPose ();
		GetComponent<SkeletonAnimation> ().skeleton.SetSlotsToSetupPose ();
		GetComponent<SkeletonAnimation> ().skeleton.SetBonesToSetupPose ();
	}
	
	public void OnDrag ()
	{
		// Dragging is accepted only on the main page with no situation active. The target is
		// pinned to the current spot so the duck does not walk off when released.
		if(gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(PageState.PAGE_MAIN)){
			NextX = transform.localPosition.x;
			NextY = transform.localPosition.y;
			Draging = true;
		}
	}
	public void OffDrag ()
	{ Draging = false; }
	
	public void OnClick(){
		if(gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(PageState.PAGE_MAIN)){ gfc.mpugdds.init (int.Parse (SplitUtility.SplitString (gameObject.name, "_") [1])); }
	}
	
	private void TrapDuck(){
		if(NextX > gfc.H_MovementRangeMax){
			transform.localPosition = new Vector3((int)(gfc.H_MovementRangeMax), (int)(transform.localPosition.y), (int)(transform.localPosition.y));
			// The target is also moved 5 units inside the edge so the clamp stops firing on the
			// next step.
			NextX = gfc.H_MovementRangeMax-5;
		}
		if(NextX < gfc.H_MovementRangeMin){
			transform.localPosition = new Vector3((int)(gfc.H_MovementRangeMin), (int)(transform.localPosition.y), (int)(transform.localPosition.y));
			NextX = gfc.H_MovementRangeMin+5;
		}
		if(NextY > gfc.V_MovementRangeMax){
			transform.localPosition = new Vector3((int)(transform.localPosition.x), (int)(gfc.V_MovementRangeMax), (int)(transform.localPosition.y));
			NextY = gfc.V_MovementRangeMax-5;
		}
		if(NextY < gfc.V_MovementRangeMin){
			transform.localPosition = new Vector3((int)(transform.localPosition.x), (int)(gfc.V_MovementRangeMin), (int)(transform.localPosition.y));
			NextY = gfc.V_MovementRangeMin+5;
		}
	}
	
	private void DragTrapDuck(){
		// Unlike TrapDuck, this clamps only the position and leaves the target unchanged.
		if(NextX > gfc.Drag_H_MovementRangeMax){	transform.localPosition = new Vector3(gfc.Drag_H_MovementRangeMax, transform.localPosition.y, transform.localPosition.y); }
		if(NextX < gfc.Drag_H_MovementRangeMin){	transform.localPosition = new Vector3(gfc.Drag_H_MovementRangeMin, transform.localPosition.y, transform.localPosition.y); }
		if(NextY > gfc.Drag_V_MovementRangeMax){	transform.localPosition = new Vector3(transform.localPosition.x, gfc.Drag_V_MovementRangeMax, transform.localPosition.y); }
		if(NextY < gfc.Drag_V_MovementRangeMin){	transform.localPosition = new Vector3(transform.localPosition.x, gfc.Drag_V_MovementRangeMin, transform.localPosition.y); }
	}
	
	private void FixedUpdate()
	{
		if(!gfc.mpusells.StopAI){
            if (!Draging) { TrapDuck(); } else { DragTrapDuck(); }
			string[] duck_number = SplitUtility.SplitString (name, "_");
			// The index is parsed again each step, so a renamed object immediately uses its new
			// list entry.
			DuckNum = int.Parse (duck_number [1]);

            #region view plane change
            //if in grow time
            if (!gfc.class_duck.getDuckList(DuckNum).getBoolIsGrew()) {
            	if (DateTime.Now.Add (DataMaster.SYS_TIME_DIFF).Subtract (gfc.mpucp.suppose_grow_time [DuckNum]).TotalSeconds < 0) {
					// Remaining grow time in hours, made positive. Progress is the share already
					// elapsed. For example, with 24 h expected and 18 h left, progress is 25, so
					// the scale is 0.7. With 6 h left it is 75, so the scale is 0.9.
					double nowTimeDelta = ConverterUtility.RoundUp (DateTime.Now.Add (DataMaster.SYS_TIME_DIFF).Subtract (gfc.mpucp.suppose_grow_time [DuckNum]).TotalHours, 2) * -1;
					double expectTargetDelta = gfc.class_duck.getDuckList (DuckNum).getBasic ().getDuckExpectGrowTimeInTimeSpan().TotalHours;
					double progress = (1.0f - nowTimeDelta/expectTargetDelta) * 100;

					if (progress < 33.0f) {
						transform.localScale = new Vector3 (0.7f, 0.7f, 1);
						// The bubble is scaled up against the body (0.7×1.4≈0.98) so its visible
						// size stays close to 1.
						transform.Find("TalkSprite").localScale = new Vector3 (1.4f, 1.4f, 1);
					} else if (progress < 66.0f) {
						transform.localScale = new Vector3 (0.8f, 0.8f, 1);
						transform.Find("TalkSprite").localScale = new Vector3 (1.3f, 1.3f, 1);
					} else if (progress < 100.0f) {
						transform.localScale = new Vector3 (0.9f, 0.9f, 1);
						transform.Find("TalkSprite").localScale = new Vector3 (1.15f, 1.15f, 1);
					}
				} else {
					// Reached once the grow time has passed. setIsGrew makes the next steps take
					// the old-age branch instead, so this runs once per duck.
					transform.localScale = new Vector3 (1, 1, 1);
					transform.Find("TalkSprite").localScale = new Vector3 (1.0f, 1.0f, 1);

					//display decision
					gfc.class_duck.getDuckList (DuckNum).checkStatusChange ();
					SetSkin (gfc.class_duck.getDuckList (DuckNum).decideDisplayWhatInfo ().getCurSkin());

					gfc.class_duck.getDuckList(DuckNum).setIsGrew();
				}
            }else{
            	gfc.class_duck.getDuckList(DuckNum).checkIsOld();
            }
            #endregion

            #region get the feed
            // Only the grid's first child is used, and its name decides whether it is food or an
            // item.
            if (grid.transform.childCount > 0) {
				if (grid.transform.GetChild (0).name.Contains ("Food")) {
                    this.EatFood();
                }else if (grid.transform.GetChild (0).name.Contains ("Item")) {
                    this.UseItem();
                }
			}
            #endregion

            #region talk
            if (!talkbool) {
				if (NextTalkTime > 0) {
					NextTalkTime -= UnityEngine.Time.deltaTime;
				} else {
					// A result from 1 to 9, so talking starts for 7 of the 9 results. The wait
					// then resets to 10 s whether or not the duck talked.
					int t = Random.Range (1, 10);
					if (t > 2) { talkbool = true;
						TalkingDuck (); }
					NextTalkTime = 10;
				}
			} else {
				if (talkTime > 0) {
					talkTime -= UnityEngine.Time.deltaTime;
				} else {
					talkbool = false;
					talkTime = 3;
					TalkPic.GetComponent<TweenAlpha> ().PlayReverse ();
				}
			}
            #endregion

            if (!Draging){
				if(transform.localPosition.x != NextX || transform.localPosition.y != NextY){
					// Within DEVIATION of the target, the duck snaps onto it and plays animation
					// 4, a stand that keeps its current facing.
					if (V3Equal(transform.localPosition, new Vector3(NextX, NextY, NextY))) {
						transform.localPosition = new Vector3 (NextX, NextY, NextY);
						SkeletonSetup();
						PlayAnimation(4);
						SkeletonSetup();
					} else {
						// Moves at 500 units per second toward the target.
						transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (NextX, NextY, NextY), Time.deltaTime * 500);
					}
					// A lower duck (smaller y) gets a higher depth and draws in front. The label
					// is one depth above its bubble.
					TalkPic.GetComponent<UISprite> ().depth = -(int)(NextY);
					TalkLabel.GetComponent<UILabel> ().depth = -(int)(NextY-1);
				} else {
					if (TimeLeft > 0) {
						TimeLeft -= UnityEngine.Time.deltaTime;
					} else {
						// The next wait is 2 to 9 whole seconds. Movement is 0 to 2, so only
						// stand, walk or sleep is picked here.
						TimeLeft = Random.Range (2, 10);
						
						Movement = Random.Range (0, 3);
						SkeletonSetup();
						PlayAnimation(Movement);
						SkeletonSetup();
					}
				}
			}
		}
	}
	
	public void TalkingDuck()
	{
		TalkPic.GetComponent<TweenAlpha> ().PlayForward ();
		// The upper bound is exclusive.
		int t = Random.Range (0, TalkDialog.Length);
		TalkLabel.GetComponent<UILabel> ().text = TalkDialog [t];
		// The same index is used in both arrays, so the voice matches the shown line. This relies
		// on renewdialog having filled the arrays in Start.
		PlayDuckSay (TalkDialogtext [t]);
	}

	public void EatFood(){
		// The number after "_" in the child's name is passed on as the food id. The child is
		// destroyed before the handler runs.
		string[] target_data = SplitUtility.SplitString (grid.transform.GetChild (0).name, "_");
		Destroy (grid.transform.GetChild (0).gameObject);
		gfc.mpafs.init (int.Parse(target_data[1]), gameObject);
	}
	public void UseItem(){
		string[] target_data = SplitUtility.SplitString (grid.transform.GetChild (0).name, "_");
		Destroy (grid.transform.GetChild (0).gameObject);
		gfc.mpuauis.init (int.Parse(target_data[1]), gameObject);
	}
	
	bool V3Equal(Vector3 a, Vector3 b){
		return Vector3.Distance(a, b) < DEVIATION;
	}
	
	private void ResetSkin()
	{
		int d = Random.Range(1, 71);
		// Pads to five digits, so 7 becomes "Duck00007".
		string skinName = "Duck" + d.ToString().PadLeft(5, '0');
		GetComponent<SkeletonAnimation>().skeleton.SetSkin(skinName);
		SkeletonSetup();
	}
	public void SetSkin(string Num){
		SkeletonSetup();
		// Num is used as given, so it must already be in the padded form the skin names use.
		string skinName = "Duck" + Num;
		GetComponent<SkeletonAnimation>().skeleton.SetSkin(skinName);
		SkeletonSetup();
	}
	public bool thisDuckGrewState(){
		return gfc.class_duck.getDuckList (DuckNum).getBoolIsGrew ();
	}

	void PlayAnimation(int movement)
	{
		switch (movement)
		{
		case 0://StandingGround
			randomDirection ();
			Stand ();
			break;
		case 1://Walking
			randomWalk ();
			Walk ();
			break;
		case 2://Sleeping
			randomDirection ();
			Sleep ();
			break;
		case 3://eating food
			Eating ();
			break;
		case 4://SpecialStand
			Stand ();
			break;
		}
	}
	
	void randomDirection()
	{
		// 0 is front, 1 is left and 2 is right, matching the _F, _L and _R suffixes.
		Direction = Random.Range(0,3);
	}
	void randomWalk()
	{
		LastX = NextX;
		LastY = NextY;
		
		int x = Random.Range (0, (int)(gfc.H_MovementRangeMax - gfc.H_MovementRangeMin));
		int y = Random.Range (0, (int)(gfc.V_MovementRangeMax - gfc.V_MovementRangeMin));
		// Picks the new target the same way Start places the duck.
		NextX = gfc.H_MovementRangeMax - x;
		NextY = gfc.V_MovementRangeMax - y;
		
		// Facing follows the horizontal step. An equal x counts as left.
		if(NextX > LastX){
			Direction = 2; 
		}else{
			Direction = 1; 
		}
	}
	
	void Walk()
	{
		switch(Direction)
		{
		case 0:
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Duck_Walk_F", true);
			break;
		case 1:
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Duck_Walk_L", true);
			break;
		case 2:
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Duck_Walk_R", true);
			break;
		}
	}
	
	void Eating()
	{
		switch(Direction)
		{
		// Facing front sets no animation, so the current animation keeps playing.
		case 0:
			break;
		case 1:
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Duck_Eat_L", true);
			break;
		case 2:
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Duck_Eat_R", true);
			break;
		}
	}
	
	void Sleep()
	{
		switch(Direction)
		{
		case 0:
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Duck_Sleep_F", true);
			break;
		case 1:
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Duck_Sleep_L", true);
			break;
		case 2:
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Duck_Sleep_R", true);
			break;
		}
	}
	
	void Stand()
	{
		switch(Direction)
		{
		case 0:
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Duck_Stand_F", true);
			break;
		case 1:
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Duck_Stand_L", true);
			break;
		case 2:
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Duck_Stand_R", true);
			break;
		}
	}

	public void Talk(string context){
		// Already visible: the text is swapped and the 3 s timer restarts without replaying the
		// fade-in.
		if (talkbool) {
			TalkLabel.GetComponent<UILabel> ().text = context;
			talkTime = 3;
		} else {
			talkbool = true;
			talkTime = 3;
			TalkPic.GetComponent<TweenAlpha> ().PlayForward ();
			TalkLabel.GetComponent<UILabel> ().text = context;
		}
	}

	public void renewdialog(){
		int count = NormalDialog;
		int slot;
		int display_skin;
		string skin_dialog;

		// Counts slots using the same conditions, in the same order, as the filling below, so
		// every slot is written. Hungry and Full both have 3 lines, so the size holds whichever
		// branch each check takes.
		if(gfc.mpucp.getNextFeedDate(DuckNum).Subtract(DateTime.Now.Add(DataMaster.SYS_TIME_DIFF)).TotalSeconds <= 0) { count += HungryDialog; } else { count += FullDialog; }
		if(gfc.class_shit.getRecordListLength() > DataMaster.DUCK_SHIT_MAX_QUAN / 10) { count += ShitDialog; }
		// Only the first true status of sick, old, dirty or starve adds lines.
		if(gfc.class_duck.getDuckList(DuckNum).getBoolIsSick()){
			count += SickDialog;
		}else if(gfc.class_duck.getDuckList(DuckNum).getBoolIsOld()){
			count += OldDialog;
		}else if(gfc.class_duck.getDuckList(DuckNum).getBoolIsDirty()){
			count += DirtyDialog;
		}else if(gfc.class_duck.getDuckList(DuckNum).getBoolIsStarve()){
			count += StarveDialog;
		}

		// A grown duck gets one extra slot for its skin line. For example, with Normal 30, Full 3
		// and grown, that is 34 slots, with the skin line in slot 33.
		if(gfc.class_duck.getDuckList(DuckNum).getBoolIsGrew()) { count++; }

		TalkDialog = new string[count];
		TalkDialogtext = new string[count];
		slot = 0;
		slot = addDialog(slot, NormalDialog, "What_does_the_duck_say_Normal_");

		if(gfc.mpucp.getNextFeedDate(DuckNum).Subtract(DateTime.Now.Add(DataMaster.SYS_TIME_DIFF)).TotalSeconds <= 0) { 
			slot = addDialog(slot, HungryDialog, "What_does_the_duck_say_Hungry_");
		} else { 
			slot = addDialog(slot, FullDialog, "What_does_the_duck_say_Full_");
		}

		if(gfc.class_shit.getRecordListLength() > DataMaster.DUCK_SHIT_MAX_QUAN / 10) { 
			slot = addDialog(slot, ShitDialog, "What_does_the_duck_say_Shit_"); 
		}

		if(gfc.class_duck.getDuckList(DuckNum).getBoolIsSick()){
			slot = addDialog(slot, SickDialog, "What_does_the_duck_say_Sick_");
		}else if(gfc.class_duck.getDuckList(DuckNum).getBoolIsOld()){
			slot = addDialog(slot, OldDialog, "What_does_the_duck_say_Old_");
		}else if(gfc.class_duck.getDuckList(DuckNum).getBoolIsDirty()){
			slot = addDialog(slot, DirtyDialog, "What_does_the_duck_say_Dirty_");
		}else if(gfc.class_duck.getDuckList(DuckNum).getBoolIsStarve()){
			slot = addDialog(slot, StarveDialog, "What_does_the_duck_say_Starve_");
		}

		if(gfc.class_duck.getDuckList(DuckNum).getBoolIsGrew()) { 
			// Parsing to int drops leading zeros, so skin "00007" yields key
			// "What_does_the_duck_say_Skin_7".
			display_skin = int.Parse (gfc.class_duck.getDuckList (DuckNum).decideDisplayWhatInfo ().getCurSkin ());
			skin_dialog = "What_does_the_duck_say_Skin_" + display_skin.ToString ();
			TalkDialog [slot] = LanguageSetting.getString (skin_dialog);
			TalkDialogtext [slot] = skin_dialog;
			slot++;
		}
	}

	/// <summary>
	/// Writes dialog keys keyPrefix0 to keyPrefix(lineCount-1) from slot onward and returns the next
	/// free slot.
	/// </summary>
	private int addDialog(int slot, int lineCount, string keyPrefix){
		string key = "";
		for (int i = 0; i < lineCount; i++) {
			key = keyPrefix + i.ToString ();
			TalkDialog [slot] = LanguageSetting.getString (key);
			TalkDialogtext [slot] = key;
			slot++;
		}
		return slot;
	}

	public void PlayDuckSay(string SayWhat){ genNguiSound (DataMaster.DuckAudioData.getBackSound(SayWhat)); }

	public void genNguiSound(AudioClip Clip) {
		// Nothing plays while the NGUI sound volume is 0.
		if (NGUITools.soundVolume > 0) {
			GetComponent<UIPlaySound>().audioClip = Clip;
			GetComponent<UIPlaySound>().Play ();
		}
	}
}
