/*
 * Drives a shared dialog layer (error, alert, load and confirm panels), integer page tracking, a
 * full-screen fade cover and the filling of NGUI scroll lists. Callers change dialogs only by
 * setting flags through showPanel; each Update, dialogBoxToggle matches every panel's active state
 * to its flag and fades the alert backdrop in or out when the set of shown dialogs changes. The
 * fade cover's TweenAlpha reports two phases through one callback slot: the first finish sets
 * beginMaskFadeOutFinished and registers the second callback, and GoToNextSceneProcess waits for
 * that second one. RecordGenerator clones a seed object into a grid, lays the clones out and can
 * add ease-in effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PageHandleMaster : MonoBehaviour
{
	public GameObject FadeCoverPanel;
	/// <summary>
	/// Backdrop behind the dialogs; its child "Texture" must carry a TweenAlpha, which fadePanel
	/// drives.
	/// </summary>
	public GameObject FadeAlertPanel;
	public GameObject FadeMiddlePanel;
	public GameObject FadeBgPanel;
	public GameObject LoadPanel;
	public GameObject ErrorPanel;
	public GameObject AlertPanel;
	public GameObject ConfirmPanel;

	
	/// <summary>
	/// Requested visibility, written by showPanel and applied by dialogBoxToggle on the next
	/// Update, so activeSelf can lag behind these flags for up to one frame.
	/// </summary>
	public bool showErrorPanel;
	public bool showAlertPanel;
	public bool showLoadPanel;
	public bool showConfirmPanel;
	
	/// <summary>
	/// These are only ever set to true in this class and are never reset here, so whoever polls
	/// them must clear them.
	/// </summary>
	public bool confirmYesClicked = false;
	public bool confirmNoClicked = false;
	/// <summary>
	/// Set when a confirm dialog is shown and reset only in initValue.
	/// </summary>
	public bool startToWaitResponse = false;
	
	/// <summary>
	/// Integer page id compared by checkIsTargetPage; initValue sets it to 0.
	/// </summary>
	public int pageState;
	public int prePageState;
	public bool beginMaskFadeOutFinished = false;
	public bool endMaskFadeInFinished = false;
	public bool waitingFadeToNextScene = false;
	public string whichConfirmActionIsWaiting;
	/// <summary>
	/// A non-empty name makes the next alert click run AlertWaitingFunc once.
	/// </summary>
	public string whichAlertActionIsWaiting;
	public System.Action func;
	public System.Action AlertWaitingFunc;

	/// <summary>
	/// Last direction sent to FadeAlertPanel ("in", "out" or empty), so the tween is triggered only
	/// on a change and not every frame; the empty start value makes the first Update fade out.
	/// </summary>
	private string prevHandleAlertPanelFadeEffectDir;

	private bool loadBgExternally = false;

	// Use this for initialization
	void Start ()
	{
		FPSSetting.initFPS ();
		SoundSetting.getSoundSetting ();
		// initValue clears all four flags and the next call activates every panel, so the first
		// Update deactivates them all again through dialogBoxToggle.
		initValue ();
		alocateBasicPanelAndActive ();
		applyEventTriggerToBtn ();
		setupFadeEffect ();
	}

	void setupFadeEffect()
	{
		// Only the first callback is set here; SetBeginMaskFadeOutFinished then replaces it with
		// SetEndMaskFadeInFinished, so the same tween's next finish reports the second phase.
		FadeCoverPanel.transform.Find ("Texture").GetComponent<TweenAlpha> ().SetOnFinished (SetBeginMaskFadeOutFinished);
	}

	public void launchFadeCoverPanel()
	{
		// Enabling the tween starts it, and its finish calls SetBeginMaskFadeOutFinished.
		FadeCoverPanel.transform.Find ("Texture").GetComponent<TweenAlpha> ().enabled = true;
	}


	void initValue(){
		pageState = 0;
		prePageState = pageState;

		startToWaitResponse = false;
		beginMaskFadeOutFinished = false;
		waitingFadeToNextScene = false;
		showPanel (false, false, false, false);
		setWhichConfirmActionIsWaiting ();
		prevHandleAlertPanelFadeEffectDir = "";
	}

	void applyEventTriggerToBtn(){
		AlertPanel.transform.Find ("Button").GetComponent<UIButton> ().onClick.Add (new EventDelegate(OnClickAlert));
		ErrorPanel.transform.Find ("Button").GetComponent<UIButton> ().onClick.Add (new EventDelegate(OnClickError));
		ConfirmPanel.transform.Find ("ConfirmButton").GetComponent<UIButton> ().onClick.Add (new EventDelegate(OnClickConfirmYes));
		ConfirmPanel.transform.Find ("CancelButton").GetComponent<UIButton> ().onClick.Add (new EventDelegate(OnClickConfirmNo));

	}

	void alocateBasicPanelAndActive(){
		FadeCoverPanel.SetActive (true);
		FadeMiddlePanel.SetActive (true);
		FadeBgPanel.SetActive (true);
		FadeAlertPanel.SetActive (true);
		ErrorPanel.SetActive (true);
		AlertPanel.SetActive (true);
		LoadPanel.SetActive (true);
		ConfirmPanel.SetActive (true);
	}

	public void showPanel(bool error, bool alert, bool load, bool confirm, string alertMsg=""){
		// An empty message is replaced by ErrorControlManager's current error text; only one box
		// receives text, chosen with confirm first, then alert, then error, even when several
		// flags are true.
		if (alertMsg.Equals(""))
		{
			alertMsg = ErrorControlManager.getErrorText ();
		}

		showErrorPanel = error;
		showAlertPanel = alert;
		showLoadPanel = load;
		showConfirmPanel = confirm;

		if (showConfirmPanel) {
			setTextToConfirmBox(alertMsg);
			// Only a confirm dialog sets this, and nothing here clears it except initValue.
			startToWaitResponse = true;
		}
		else if(showAlertPanel){
			setTextToAlertBox(alertMsg);
		}
		else if(showErrorPanel){
			setTextToErrorBox(alertMsg);
		}

	}

	/// <summary>
	/// When turning on, the background texture is loaded only if the panel is inactive, has a
	/// "Background" child with no texture yet, and bg_name is given. When turning off, a panel with
	/// an Animator is left alone unless layer 0's current state carries the AnimIdle tag, so
	/// callers must call again until it closes. Without an Animator it closes at once; any delFunc
	/// runs fully before deactivation.
	/// </summary>
	public void checkPanelOnOff(GameObject targetPanel, bool on, System.Func<IEnumerator> delFunc = null, string bg_name=null){
		if (on) {
			if (!targetPanel.activeSelf) {
				if (targetPanel.transform.Find ("Background") != null && bg_name!=null && targetPanel.transform.Find ("Background").GetComponent<UITexture> ().mainTexture == null)
				{
					LoadPanelBackground(bg_name, targetPanel.transform.Find ("Background").GetComponent<UITexture> ());
				}
				targetPanel.SetActive (true);
			}
		} 
		else {
			if (targetPanel.activeSelf) {
				if (targetPanel.GetComponent<Animator> () != null) {

					if (targetPanel.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsTag ("AnimIdle")) {
						StartCoroutine (releasePanelAndUnactive (targetPanel, delFunc));
					}
				} else {
					StartCoroutine(releasePanelAndUnactive(targetPanel, delFunc));
				}
			}
		}
	}

	void LoadPanelBackground(string bg_path, UITexture target)
	{
		if(!loadBgExternally){
			// The path is Image/Background/<name>; a missing asset, or one that is not a
			// Texture2D, leaves mainTexture null through the as cast.
			target.mainTexture = Resources.Load("Image/Background/" + bg_path) as Texture2D;
		}else{
			StartCoroutine (LoadPanelBackgroundProccessExternally (bg_path, target));
		}
	}

	public IEnumerator LoadPanelBackgroundProccessExternally(string bg_name, UITexture target)
	{
		// The external path is "background/<name>", without the Image prefix used by the Resources
		// branch.
		yield return StartCoroutine (LoadWWWUtility.loadImg ("background/"+bg_name, target));
	}

	IEnumerator releasePanelAndUnactive(GameObject targetPanel, System.Func<IEnumerator> delFunc){
		if (delFunc != null) {
			yield return StartCoroutine (delFunc ());
		}
		targetPanel.SetActive (false);
	}

	/// <summary>
	/// Checks only the requested flags, not the panels' actual active state.
	/// </summary>
	public bool checkNoSituation(){
		if (!showErrorPanel && !showLoadPanel && !showConfirmPanel && !showAlertPanel) {
			return true;
		}
		return false;
	}

	public bool checkIsTargetPage(int page)
	{
		if (pageState == page) {
			return true;
		}
		return false;
	}
	public bool checkIsTargetPrevPage(int prevpage)
	{
		if (prePageState == prevpage) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Example: on page 1, gotoPage(2, true) gives prePageState 1 and pageState 2; a following
	/// gotoPage(3, false) leaves prePageState at 1.
	/// </summary>
	public void gotoPage(int page, bool isNeedRecordPrevPage){
		if (isNeedRecordPrevPage) {
			prePageState = pageState;
		}
		pageState = page;
	}

	/// <summary>
	/// Each panel is handled on its own, and SetActive is called only when the state actually
	/// differs, so calling this every frame costs little.
	/// </summary>
	public void dialogBoxToggle(){
		if (showErrorPanel) {
			if (!ErrorPanel.activeSelf) {
				ErrorPanel.SetActive (true);
			}
		}
		else{
			if (ErrorPanel.activeSelf) {
				ErrorPanel.SetActive (false);
			}
		}
		
		if (showAlertPanel) {
			if (!AlertPanel.activeSelf) {
				AlertPanel.SetActive (true);
			}
			
		}
		else{
			if (AlertPanel.activeSelf) {
				AlertPanel.SetActive (false);
			}
		}
		
		if (showLoadPanel) {
			if (!LoadPanel.activeSelf) {
				LoadPanel.SetActive (true);
			}
		}
		else{
			if (LoadPanel.activeSelf) {
				LoadPanel.SetActive (false);
			}
		}
		
		if (showConfirmPanel) {
			if (!ConfirmPanel.activeSelf) {
				ConfirmPanel.SetActive (true);
			}
		}
		else{
			if (ConfirmPanel.activeSelf) {
				ConfirmPanel.SetActive (false);
			}
		}

		HandleAlertPanelFade();
	}

	void HandleAlertPanelFade()
	{
		// Example: showing the load panel from an idle state fades in once; later frames with the
		// same flags skip the tween until all four flags go false.
		if (showErrorPanel || showAlertPanel || showLoadPanel || showConfirmPanel) {
			if(!prevHandleAlertPanelFadeEffectDir.Equals("in")){
				fadePanel (FadeAlertPanel, "in");
				prevHandleAlertPanelFadeEffectDir = "in";
			}
		}else{
			if(!prevHandleAlertPanelFadeEffectDir.Equals("out")){
				fadePanel (FadeAlertPanel, "out");
				prevHandleAlertPanelFadeEffectDir = "out";
			}
		}
	}

	/// <summary>
	/// "in" plays the tween in reverse and "out" plays it forward, so the tween's forward direction
	/// must be the fade-out; any other string does nothing.
	/// </summary>
	public void fadePanel(GameObject target, string effect){
		if (effect.Equals ("out")) {
			target.transform.Find("Texture").GetComponent<TweenAlpha>().PlayForward(); 
		}
		else if(effect.Equals ("in")){
			target.transform.Find("Texture").GetComponent<TweenAlpha>().PlayReverse(); 
		}
	}



	public void SetBeginMaskFadeOutFinished()
	{
		// Runs at the cover tween's first finish; the swap below makes the next finish set
		// endMaskFadeInFinished.
		beginMaskFadeOutFinished = true;
		FadeCoverPanel.transform.Find("Texture").GetComponent<TweenAlpha>().SetOnFinished(SetEndMaskFadeInFinished); 
	}

	public void SetEndMaskFadeInFinished()
	{
		endMaskFadeInFinished = true;
	}

	public bool getBeginMaskFadeOutFinished(){
		return beginMaskFadeOutFinished;
	}
	public bool getEndMaskFadeInFinished(){
		return endMaskFadeInFinished;
	}

	public void GoToNextScene(){
		// This is never cleared here, so Update calls GoToNextSceneProcess on every frame until
		// the scene changes.
		waitingFadeToNextScene = true;
	}

	void Update()
	{
		dialogBoxToggle ();

		if (waitingFadeToNextScene) {
			GoToNextSceneProcess();
		}
	}

	public void GoToNextSceneProcess()
	{
		// The load panel and the reverse play are requested again each frame; the scene changes
		// only once the cover's second finish has set endMaskFadeInFinished.
		showPanel (false, false, true, false);
		fadePanel (FadeCoverPanel, "in");


		if (getEndMaskFadeInFinished()) {
			Master.sfm.gotoNextScene();
		}

	}

	public void setTextToAlertBox(string text){
		// The NGUI color tags draw the text in black; [-] ends the color.
		AlertPanel.transform.Find ("Button/Label").GetComponent<UILabel> ().text = "[000000]"+text+"[-]";
	}
	public void setTextToErrorBox(string text){
		ErrorPanel.transform.Find ("Button/Label").GetComponent<UILabel> ().text = "[000000]"+text+"[-]";
	}
	public void setTextToConfirmBox(string text){
		ConfirmPanel.transform.Find ("Button/Label").GetComponent<UILabel> ().text = "[000000]"+text+"[-]";
	}

	public void OnClickAlert(){
		// The panel hides on the next Update; a waiting action with no function set is still
		// cleared.
		showAlertPanel = false;

		if (!whichAlertActionIsWaiting.Equals (""))
		{
			if(AlertWaitingFunc != null){
				AlertWaitingFunc();
			}
			setWhichAlertActionIsWaiting("");
		}
	}
	public void OnClickError(){
		showErrorPanel = false;
		// Dismissing any error ends the application instead of returning to the page.
		Application.Quit ();
	}
	public void OnClickConfirmYes(){
		confirmYesClicked = true;
	}
	public void OnClickConfirmNo(){
		confirmNoClicked = true;
	}

	public void setWhichConfirmActionIsWaiting(string action = ""){
		whichConfirmActionIsWaiting = action;
	}
	public void setWhichAlertActionIsWaiting(string action = ""){
		whichAlertActionIsWaiting = action;
	}

	public void setAlertWaitingFunction(System.Action _AlertWaitingFunc = null){
		// A null argument keeps the previous function, so this method cannot clear it.
		if (_AlertWaitingFunc != null) {
			AlertWaitingFunc = _AlertWaitingFunc;
		}
	}

	/*
	 * seed as the gameobject to be generate 
	 * targetPanel as background 
	 * scrollViewOriginalPos as reset position useed in this scrollview 
	 * generating of gameobject quantity 
	 * func appliy some methods on generated gameobject 
	 * fadeInRequired controlling if want to apply acd beheforis a to targets 
	 * fadeAvailableQuan means if there's a lot of gameobjecdt and need reposition, we need to define what quantity is the best to apply behaviors to, we don't want to wan apply behavior 1000 gameojects 
	 * fadeFromDir define where the gameobject to start 
	 * useWrapContent shared condition of this opeation to decide wrapcontent will be used or not 
	 * needReposition decide if the targetpanel need to be repoosition, if no new finds shows in a search result, then use this 
	 * set alpha to 0 for scrollview and scrollbar 
	 * 
	 */
	public IEnumerator RecordGenerator(GameObject seed, GameObject targetPanel, Vector2 scrollViewOriginalPos, int quan, System.Action<int, GameObject> func, bool fadeInRequired, int fadeAvailableQuan, string fadeFromDir, int seedHeight, bool useWrapContent, bool needReposition=true, int colQuan=1, int seedWidth = 200)
	{
		// The panel must contain "Scroll View" with a "Grid" child; "Scroll Bar" is optional.
		GameObject targetScrollView = targetPanel.transform.Find ("Scroll View").gameObject;
		GameObject targetGrid = targetScrollView.transform.Find("Grid").gameObject;
		GameObject targetScrollBar = targetPanel.transform.Find("Scroll Bar")!=null?targetPanel.transform.Find("Scroll Bar").gameObject:null;

		// The list stays hidden while it is built, and alpha returns to 1 at the end; the bar is
		// shown again only when quan is above 0.
		targetScrollView.GetComponent<UIPanel> ().alpha = 0;
		if (targetScrollBar != null) {
			targetScrollBar.GetComponent<UIScrollBar>().alpha=0;
		}

		//if no wrap content feature is used, activate seed to gennerate and set 
		if (!useWrapContent) {
			// Clones copy the seed's active state, so this makes the generated rows start active;
			// with wrap content the seed keeps its current state.
			seed.SetActive (true);
		}

		//positioned back to origin position if requried 
		if (needReposition) {
			// Resets the clip offset and position so a fresh list starts at the top instead of at
			// the previous scroll point.
			targetScrollView.GetComponent<UIPanel> ().clipOffset = new Vector2 (0, 0);
			targetScrollView.transform.localPosition = scrollViewOriginalPos;
		}
		
		//generate record under result given quan
		yield return StartCoroutine (RecordGenerator_GenRecord (quan, targetGrid, seed, func));

		// decide to apply position and sorting effect 
		yield return StartCoroutine (RecordGenerator_SortPos (useWrapContent, seedHeight, seedWidth, targetGrid, quan, colQuan));

		//move scolling panle of moved in priview operation
		if (needReposition)
			targetScrollView.GetComponent<UIScrollView> ().ResetPosition ();

		//fade applied in record page 
		if(fadeInRequired)
			yield return StartCoroutine(RecordGenerator_ApplyFade(useWrapContent, needReposition, seedHeight, targetGrid.transform, fadeFromDir, fadeAvailableQuan));

		//deactivate seed to hide it at userinterface
		seed.SetActive(false);
		targetScrollView.GetComponent<UIPanel>().alpha = 1;
		// An empty result leaves the scroll bar hidden.
		if(targetScrollBar!=null && quan>0)
			targetScrollBar.GetComponent<UIScrollBar>().alpha=1;
	}

	/*
	 * read quan to control how generate which every generated gameobjedct in record panel applying func in parameter
	 */
	IEnumerator RecordGenerator_GenRecord(int quan, GameObject targetGrid, GameObject seed, System.Action<int, GameObject> func){
		int count = 0;
		// All quan clones are made in a single frame; the coroutine yields only after the loop,
		// and quan of 0 or less makes none.
		while (count < quan) {
			GameObject tmp = NGUITools.AddChild (targetGrid, seed);
			// The index is formatted with the digit count of quan as width (2 for quan 12), so the
			// names keep creation order when the grid sorts them alphabetically.
			tmp.gameObject.name = seed.name+"_" + StringUtility.intPadZeroToString (count, quan.ToString ().Length);
			func (count, tmp);
			count++; 
		}
		
		yield return 0;
	}

	/*
	 * applying sort mechanism on every gameobject in reocrds
	 */
	IEnumerator RecordGenerator_SortPos(bool useWrapContent, int seedHeight, int seedWidth, GameObject targetGrid, int quan, int colQuan){
		//control if use wrapcontent or position grid 
		if (!useWrapContent) {
			// The fixed-grid path uses only the row height and ignores seedWidth and colQuan.
			targetGrid.GetComponent<UIGrid>().cellHeight = seedHeight;
			targetGrid.GetComponent<UIGrid>().Reposition();
		}
		else{
			//destroy origin component from different grid related object 
			if(targetGrid.GetComponent<UIBetterCenterOnChild>()!=null){
				// Removes any earlier layout so the UIBetterGrid added below is the only one
				// driving the grid.
				Destroy(targetGrid.GetComponent<UIBetterCenterOnChild>());
			}
			if(targetGrid.GetComponent<UIGrid>()!=null){
				Destroy(targetGrid.GetComponent<UIGrid>());
			}
			if(targetGrid.GetComponent<UIBetterGrid>()!=null){
				Destroy(targetGrid.GetComponent<UIBetterGrid>());
			}
			if(targetGrid.GetComponent<UIScrollBounds>()!=null){
				Destroy(targetGrid.GetComponent<UIScrollBounds>());
			}
			if(targetGrid.GetComponent<UIWidget>()!=null){
				Destroy(targetGrid.GetComponent<UIWidget>());
			}

			UIBetterGrid tmpbettergrid = targetGrid.gameObject.AddComponent<UIBetterGrid>();
			tmpbettergrid.itemSizeY = seedHeight;
			tmpbettergrid.itemSizeX = seedWidth;
			tmpbettergrid.minIndex = 1;
			// The index range runs 1..quan, so quan 0 gives minIndex above maxIndex.
			tmpbettergrid.maxIndex =  quan;
			tmpbettergrid.SortAlphabetically ();

			// Destroy takes effect at the end of the frame; this yield lets that frame pass before
			// UIScrollBounds is set up with the new grid.
			yield return 0;

			targetGrid.gameObject.AddComponent<UIScrollBounds> ().init (tmpbettergrid, colQuan);
		}

		yield return 0;
	}

	/*
	 * used to control if the easeInEffect is applied to the target records, if need reposition, we need to add a control to target the count of gennerated gameobject
	 */
	IEnumerator RecordGenerator_ApplyFade(bool useWrapContent, bool needReposition, int seedHeight, Transform targetGrid, string fadeFromDir, int fadeAvailableQuan){
		if (targetGrid.childCount > 0) {
			// With reposition, effects are added only when the first row is active, and the loop
			// stops at fadeAvailableQuan rows; without it, every active child gets one.
			if((needReposition && targetGrid.GetChild(0).gameObject.activeSelf)||!needReposition){
				int applied_go_count = 0;
				int count = 0;
				while(count < targetGrid.childCount){                         
					if((needReposition && count < fadeAvailableQuan)||(!needReposition)){
						GameObject tmp = targetGrid.GetChild (count).gameObject;
						if(tmp.activeSelf){
							// The delay index is the child position when repositioning and
							// otherwise counts only active rows; for children active, inactive,
							// active without reposition, the indices are 0 and 1.
							tmp.AddComponent<GridRecordEaseIn>().Init(tmp.transform.localPosition, needReposition?count:applied_go_count, targetGrid.childCount, fadeFromDir);
							applied_go_count++;
						}
					}
					else if(needReposition){
						break;
					}
					count++;
				}
			} //is top target                        
		}
		yield return 0;
	}


	/// <summary>
	/// Buttons are found as Tag1Btn, Tag2Btn and so on, one per entry of tagText; the button at
	/// index category is disabled and white, the rest enabled and gray, and an out-of-range
	/// category leaves all of them enabled.
	/// </summary>
	public void TagHandle(GameObject targetPanel, string[] tagText, int category){
		for (int a = 0; a < tagText.Length; a++)
		{
			UIButton btn_tag = targetPanel.transform.Find("SelectionTagSprite/Tag"+(a+1)+"Btn").GetComponent<UIButton>();
			btn_tag.transform.Find("Label").GetComponent<UILabel>().text = tagText[a];

			if (a == category)
			{
				btn_tag.isEnabled = false;
				btn_tag.transform.Find("Label").GetComponent<UILabel>().color = new Color(1,1,1); //FFFFFF
			}
			else
			{
				btn_tag.isEnabled = true;
				btn_tag.transform.Find("Label").GetComponent<UILabel>().color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
	}
}
