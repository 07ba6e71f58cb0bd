using UnityEngine;
using System.Collections;

/// <summary>
/// Breeding, step 1: lists the farm's ducks on IncubateSelectDuckPanel (page 20) with a status tag
/// each, checks the picked duck and, when it can breed, keeps its uuid and opens the role menu.
/// The kept uuid is the "self" duck of the QR / password screens.
/// </summary>
public class MainPageUseIncubateSelectDuckShow : MonoBehaviour {

	public MainPageUseMainFlow gfc;
	public PageHandleMaster phm;
	public GameObject recordSeed;
	public GameObject targetPanel;
	public Vector2 ScrollViewOriginalPos;
	public int recordSeedHeight = 200;
	public int fadeAvailableQuan = 8;

	private string selectedDuckUuid = string.Empty;

	void Start () {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		phm = gfc.phm;
		targetPanel = gfc.IncubateSelectDuckPanel;
		ScrollViewOriginalPos = targetPanel.transform.Find ("Scroll View").localPosition;
	}

	public string getSelectedDuckUuid(){
		return selectedDuckUuid;
	}

	public void updatePanel(){
		phm.showPanel (false, false, true, false, string.Empty);
		StartCoroutine (delRecord ());

		// One row per duck; the row index is the duck's index in class_duck.
		StartCoroutine (phm.RecordGenerator (recordSeed, targetPanel, ScrollViewOriginalPos, gfc.class_duck.getDuckListLength (), applyDataToRecord, true, fadeAvailableQuan, "bottom", recordSeedHeight, false, true, 1, 200));

		phm.showPanel (false, false, false, false, string.Empty);
		phm.gotoPage (PageState.PAGE_INCUBATE_SELECT_DUCK, true);

		// The breeding conditions guide (set 2) shows once per session, until the role guide (set
		// 3) has been passed.
		if (!gfc.mpututs.specialToggleFor2_Read && DataMaster.PlayerData.getTutorialQr () < 1) {
			gfc.mpututs.init (2);
		}

		if (gfc.class_duck.getDuckListLength () == 0) {
			phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_incubate_select_duck_panel_no_any_duck_text"));
		}
	}

	void applyDataToRecord(int index, GameObject record){
		Duck duck = gfc.class_duck.getDuckList (index);
		DuckCurrStatus duckCurr = duck.decideDisplayWhatInfo ();

		record.transform.Find ("Label").GetComponent<UILabel> ().text = duckCurr.getCurName ();
		// Grown ducks read "已成長"; growing ones show the time left.
		if (duck.getBoolIsGrew ()) {
			record.transform.Find ("DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_incubate_select_duck_panel_grow_pass_time_text");
		} else {
			System.TimeSpan growLeft = gfc.mpucp.getSupposeGrowTime (index).Subtract (System.DateTime.Now.Add (DataMaster.SYS_TIME_DIFF));
			// Not marked grown yet but already due: shows zero until the duck's check marks it.
			if (growLeft.TotalSeconds < 0) {
				growLeft = System.TimeSpan.Zero;
			}
			record.transform.Find ("DescLabel").GetComponent<UILabel> ().text = ConverterUtility.getStringOfTimeSpan (growLeft, "chinese");
		}
		record.transform.Find ("StatusLabel").GetComponent<UILabel> ().text = LanguageSetting.getString (getStatusKey (duck));
		StartCoroutine (LoadWWWUtility.loadImg ("duck/" + duckCurr.getCurSkin (), record.transform.Find ("Texture").GetComponent<UITexture> ()));

		EventDelegate eve = new EventDelegate (gfc.mpuba, "IncubateSelectDuckPanelDuckSeletedBtnClick");
		// The record itself is the click parameter; its name "seed_N" carries the duck index.
		eve.parameters [0].obj = record;
		record.GetComponent<UIButton> ().onClick.Add (eve);
	}

	// Same order as the checks in vaildateSelectDuckStatus.
	string getStatusKey(Duck duck){
		if (isProblemDuck (duck)) {
			return "main_page_incubate_select_duck_panel_status_problem_ducks_text";
		} else if (duck.getBoolDuckHasIncubated ()) {
			return "main_page_incubate_select_duck_panel_status_cant_text";
		} else if (!duck.getBoolIsGrew ()) {
			return "main_page_incubate_select_duck_panel_status_is_child_text";
		}
		return "main_page_incubate_select_duck_panel_status_can_text";
	}

	bool isProblemDuck(Duck duck){
		return duck.getBoolIsSick () || duck.getBoolIsDirty () || duck.getBoolIsStarve () || duck.getBoolIsOld ();
	}

	/// <summary>
	/// Cleanup when page 20 is left (also run before a rebuild): frees the duck images and removes
	/// the rows.
	/// </summary>
	public IEnumerator delRecord(){
		Transform target = targetPanel.transform.Find ("Scroll View/Grid");
		for (int child = 0; child < target.childCount; child++) {
			Transform row = target.GetChild (child);
			if (row.Find ("Texture") != null && row.Find ("Texture").GetComponent<UITexture> () != null && row.Find ("Texture").GetComponent<UITexture> ().mainTexture != null) {
				Destroy (row.Find ("Texture").GetComponent<UITexture> ().mainTexture);
				row.Find ("Texture").GetComponent<UITexture> ().mainTexture = null;
			}
			Destroy (row.gameObject);
		}
		yield return null;
	}

	/// <summary>
	/// Row tap (the caller left the loading panel open). A refused duck shows its reason; a valid
	/// one is kept and the role menu opens.
	/// </summary>
	public void vaildateSelectDuckStatus(int index){
		string refuseKey = checkSelectDuck (index);
		if (!refuseKey.Equals (string.Empty)) {
			phm.showPanel (false, true, false, false, LanguageSetting.getString (refuseKey));
			return;
		}

		selectedDuckUuid = gfc.class_duck.getDuckList (index).getDuckUuid ();
		phm.showPanel (false, false, false, false, string.Empty);
		gfc.mpuincubates.updatePanel ();
	}

	// Returns the text key of the first failed condition, or empty when the duck can breed.
	string checkSelectDuck(int index){
		if (gfc.class_duck.getDuckListLength () == 0) {
			return "main_page_incubate_select_duck_panel_no_any_duck_text";
		}
		// The new egg takes a hold slot, so one must be free.
		if (DataMaster.PlayerData.getHoldLimit () - DataMaster.PlayerData.getCurrHoldCount () <= 0) {
			return "main_page_incubate_select_duck_panel_no_more_space_text";
		}
		Duck duck = gfc.class_duck.getDuckList (index);
		if (isProblemDuck (duck)) {
			return "main_page_incubate_select_duck_panel_requesting_problem_ducks_text";
		}
		if (duck.getBoolDuckHasIncubated ()) {
			return "main_page_incubate_select_duck_panel_duck_has_been_incubated_text";
		}
		if (!duck.getBoolIsGrew ()) {
			return "main_page_incubate_select_duck_panel_requesting_child_ducks_text";
		}
		return string.Empty;
	}
}
