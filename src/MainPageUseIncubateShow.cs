using UnityEngine;
using System.Collections;

/// <summary>
/// Breeding, step 2: the role menu on the shared OtherPanel list (page 18). Row 0 sender, row 1
/// receiver, row 2 cancel. Master.QrCodeUsed picks the QR screens or the ID + password screens.
/// </summary>
public class MainPageUseIncubateShow : MonoBehaviour {

	public MainPageUseMainFlow gfc;
	public PageHandleMaster phm;
	public GameObject recordSeed;
	public GameObject targetPanel;
	public Vector2 ScrollViewOriginalPos;
	public int recordSeedHeight = 200;
	public int fadeAvailableQuan = 8;

	private string[] FieldNames;

	void Start () {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		phm = gfc.phm;
		targetPanel = gfc.OtherPanel;
		ScrollViewOriginalPos = targetPanel.transform.Find ("Scroll View").localPosition;
		// applyActionToBtn relies on this order.
		FieldNames = new string[] {
			LanguageSetting.getString ("main_page_incubate_gen_qr_tilte_text"),
			LanguageSetting.getString ("main_page_incubate_scan_qr_tilte_text"),
			LanguageSetting.getString ("main_page_incubate_back_title_text")
		};
	}

	public void updatePanel(){
		phm.showPanel (false, false, true, false, string.Empty);
		// The other menus share this grid, so their rows are removed first.
		StartCoroutine (delRecord ());
		StartCoroutine (phm.RecordGenerator (recordSeed, targetPanel, ScrollViewOriginalPos, FieldNames.Length, applyDataToRecord, true, fadeAvailableQuan, "bottom", recordSeedHeight, false, true, 1, 200));
		phm.showPanel (false, false, false, false, string.Empty);
		phm.gotoPage (PageState.PAGE_INCUBATE, true);

		// The communication guide (set 3) until it has been passed once.
		if (DataMaster.PlayerData.getTutorialQr () < 1) {
			gfc.mpututs.init (3);
		}
	}

	void applyDataToRecord(int index, GameObject record){
		record.transform.Find ("Label").GetComponent<UILabel> ().text = FieldNames [index];
		EventDelegate eve = new EventDelegate (gfc.mpuba, "OtherIncubatePanelRecordBtnClick");
		eve.parameters [0].obj = record;
		record.GetComponent<UIButton> ().onClick.Add (eve);
	}

	public IEnumerator delRecord(){
		Transform target = targetPanel.transform.Find ("Scroll View/Grid");
		for (int child = 0; child < target.childCount; child++) {
			Destroy (target.GetChild (child).gameObject);
		}
		yield return null;
	}

	public void applyActionToBtn(GameObject record, int index){
		switch (index) {
		case 0:
			requestSender ();
			break;
		case 1:
			requestReceiver ();
			break;
		case 2:
			requestCancel ();
			break;
		}
	}

	void requestSender(){
		if (Master.QrCodeUsed) {
			gfc.qrgen.init ();
		} else {
			gfc.mpuisends.init ();
		}
	}

	void requestReceiver(){
		if (Master.QrCodeUsed) {
			gfc.qrscan.init ();
		} else {
			gfc.mpuireceives.init ();
		}
	}

	// Back to the duck list, where another duck can be picked.
	void requestCancel(){
		gfc.mpuisds.updatePanel ();
	}
}
