/*
 * Builds the system menu in the other panel as a scrolling list of buttons and carries out the
 * action of the button that was pressed. Start reads the localized button captions into two arrays
 * built from the same keys, then getSetting picks one of them as FieldNames based on
 * Master.IS_CN_VERSION. updatePanel clears the grid and passes the caption count to the shared
 * RecordGenerator, which calls applyDataToRecord for each new record. Each record's click is
 * routed to a handler on gfc.mpuba, with the record passed as its parameter. applyActionToBtn maps
 * a record's position to an action: notices, info, sound toggle, accept page, transfer details or
 * quit.
 */
using UnityEngine;
using System.Collections;
using System;

public class MainPageUseOtherShow : MonoBehaviour {
	public MainPageUseMainFlow gfc;
	/// <summary>
	/// The template object that RecordGenerator copies for each menu row.
	/// </summary>
	public GameObject recordSeed;
	public GameObject targetPanel;
	/// <summary>
	/// The row height, in pixels, given to RecordGenerator.
	/// </summary>
	public int recordSeedHeight = 160;
	public int fadeAvailableQuan = 8;
	/// <summary>
	/// The scroll view's starting local position, saved in Start so the generator can put the view
	/// back there.
	/// </summary>
	public Vector2 ScrollViewOriginalPos;
	/// <summary>
	/// The active caption list. Its order sets the index that applyActionToBtn switches on.
	/// </summary>
	private string[] FieldNames;
	private string[] cn_FieldNames;
	private string[] zh_FieldNames;

	// Use this for initialization
	void Start () {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		targetPanel = gfc.OtherPanel;
		// This must be read before any rebuild moves the scroll view.
		ScrollViewOriginalPos = targetPanel.transform.Find ("Scroll View").localPosition;
		zh_FieldNames = new string[]{
			LanguageSetting.getString ("main_page_other_page_btn_notice"),
			LanguageSetting.getString ("main_page_other_page_btn_info"),
			LanguageSetting.getString ("main_page_other_page_btn_sound"),
			LanguageSetting.getString ("main_page_other_page_btn_accept_page"),
			LanguageSetting.getString ("main_page_other_page_btn_transfer_detail"),
			LanguageSetting.getString ("main_page_other_page_btn_exit")
		};
		cn_FieldNames = new string[]{ 
			LanguageSetting.getString ("main_page_other_page_btn_notice"),
			LanguageSetting.getString ("main_page_other_page_btn_info"),
			LanguageSetting.getString ("main_page_other_page_btn_sound"),
			LanguageSetting.getString ("main_page_other_page_btn_accept_page"),
			LanguageSetting.getString ("main_page_other_page_btn_transfer_detail"),
			LanguageSetting.getString ("main_page_other_page_btn_exit")
		};
		// This must run after both arrays exist, or FieldNames would point at null.
		getSetting();
	}

	private void getSetting ()
	{
		if (Master.IS_CN_VERSION) {
			FieldNames = cn_FieldNames;
		} else {
			FieldNames = zh_FieldNames;
		}
	}
	
	public void updatePanel()
	{
		updatePanelProcess ();
	}

	private void updatePanelProcess ()
	{
		// The third flag is set while rows are cleared and generated. It is cleared again when
		// both coroutines have reached their first yield.
		gfc.phm.showPanel (false, false, true, false, string.Empty);
		// Destroy is deferred to the end of the frame, so old rows are still children while the
		// generator starts in this same frame.
		StartCoroutine (this.delRecord ());

		// With no captions the generator is skipped, but the page change still happens.
		if (FieldNames.Length > 0) {
			StartCoroutine (
				gfc.phm.RecordGenerator (
					recordSeed,
					targetPanel,
					ScrollViewOriginalPos,
					FieldNames.Length,
					applyDataToRecord,
					true,
					fadeAvailableQuan,
					"bottom",
					recordSeedHeight,
					false,
					true,
					1,
					200
				)
			);
		}

		gfc.phm.showPanel (false, false, false, false, string.Empty);
		gfc.phm.gotoPage (PageState.PAGE_OTHER_SYSTEM, true);
	}

	private void applyDataToRecord (int index, GameObject record)
	{
		// The sound row is found by comparing its caption with the localized sound text, not by
		// its position. Its label then also shows the current on/off state.
		if (FieldNames [index].Equals (LanguageSetting.getString ("main_page_other_page_btn_sound"))) {
			textChangeWhenSoundSettingChange (
				record,
				LanguageSetting.getString ("main_page_other_page_btn_sound"),
				SoundSetting.getSEEnable ()
			);
		} else {
			record.transform.Find ("Label").GetComponent<UILabel> ().text = FieldNames [index];
		}

		// Each row gets a new delegate whose first parameter is the row itself, so the handler can
		// tell which row was clicked.
		EventDelegate eventTarget = new EventDelegate (gfc.mpuba, "OtherSystemPanelRecordBtnClick");
		eventTarget.parameters [0].obj = record;
		record.GetComponent<UIButton> ().onClick.Add (eventTarget);
	}

	public IEnumerator delRecord ()
	{
		Transform target = targetPanel.transform.Find ("Scroll View/Grid");
		// The loop runs to childCount each time; this works because Destroy does not detach
		// children right away.
		for (int child = 0; child < target.childCount; child++) {
			Destroy (target.GetChild (child).gameObject);
		}

		yield return null;
	}

	/// <summary>
	/// index is the record's position in FieldNames; both branches map positions the same way and
	/// values outside 0-5 do nothing.
	/// </summary>
	public void applyActionToBtn (GameObject record, int index)
	{
		if (!Master.IS_CN_VERSION) {
			switch (index) {
			case 0:
				requestNotice ();
				break;
			case 1:
				requestInfo ();
				break;
			case 2:
				requestSound (record);
				break;
			case 3:
				requestAccept ();
				break;
			case 4:
				requestTransInfo ();
				break;
			case 5:
				requestQuit ();
				break;
			}
		} else {
			switch (index) {
			case 0:
				requestNotice ();
				break;
			case 1:
				requestInfo ();
				break;
			case 2:
				requestSound (record);
				break;
			case 3:
				requestAccept ();
				break;
			case 4:
				requestTransInfo ();
				break;
			case 5:
				requestQuit ();
				break;
			}
		}
	}

	private void textChangeWhenSoundSettingChange (GameObject record, String text, bool compare)
	{
		// The result is the caption followed by the localized on or off word in parentheses, so
		// for example a caption Sound with sound on becomes Sound(On).
		record.transform.Find ("Label").GetComponent<UILabel> ().text = text + "(" + (compare ? LanguageSetting.getString ("setting_sound_toggle_on"):LanguageSetting.getString ("setting_sound_toggle_off")) + ")";
	}

	private void requestNotice ()
	{
		// Opens the notice list at its first page.
		gfc.mpunps.updatePanel (true, 1);
	}
	private void requestInfo ()
	{
		// Opens the info list at its first page.
		gfc.mpunps.updatePanel (false, 1);
	}

	private void requestAccept ()
	{
		gfc.phm.gotoPage ((int)MainPageUseMainFlow.pageState.accept, true);
	}

	private void requestSound (GameObject record)
	{
		// Flips the sound-effect setting, saves it at once, refreshes this row's label from the
		// new value, and then applies the change to NGUI sounds.
		SoundSetting.setSEEnable (!SoundSetting.getSEEnable ());
		Debug.Log ("[SE]" + SoundSetting.getSEEnable ());
		SaveAndLoadUtility.SaveAll ();
		textChangeWhenSoundSettingChange (
			record,
			LanguageSetting.getString ("main_page_other_page_btn_sound"),
			SoundSetting.getSEEnable ()
		);
		SoundSetting.handleNGUISound ();
	}

	private void requestTransfer ()
	{
	}

	private void requestTransInfo ()
	{
		// The ID and transfer code are written into the panel before it is shown, so it never
		// shows old values.
		gfc.TransInfoPanel.transform.Find ("IdBgSprite/Label").GetComponent<UILabel> ().text = DataMaster.ID;
		gfc.TransInfoPanel.transform.Find ("PwBgSprite/Label").GetComponent<UILabel> ().text = DataMaster.PlayerData.getTransferCode ();
		gfc.phm.gotoPage ((int)MainPageUseMainFlow.pageState.transinfo, true);
	}

	private void requestQuit ()
	{
		// The pending confirm action key is stored before the panel with the fourth flag and the
		// exit confirmation text is shown.
		gfc.phm.setWhichConfirmActionIsWaiting ("quit_game");
		gfc.phm.showPanel (false, false, false, true, LanguageSetting.getString ("main_page_other_page_btn_exit_confirm_text"));
	}

}
