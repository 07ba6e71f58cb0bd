/*
 * Fills the coin purchase page with prices and starts a purchase through an SDK object found by
 * name. The purchase result text and coin amount are kept in payRes and payCoin for
 * MainPageUseBaseDataShow.updateAfterInGamePurchase to show.
 */
using UnityEngine;

public class MainPageUseBuyCoinShow : MonoBehaviour {

	public MainPageUseMainFlow gfc;

	public GameObject targetPanel;
	public int fadeAvailableQuan = 4;

	public string payRes = string.Empty;

	public string payCoin = string.Empty;

	void Start() {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();

		targetPanel = gfc.PurchasePanel;

		payRes = string.Empty;
	}

	public void updatePanel() {
		updatePanelProcess ();
	}

	private void updatePanelProcess() {
		gfc.phm.showPanel (false, false, true, false, string.Empty);

		applyDataToRecord ();

		gfc.phm.showPanel (false, false, false, false, string.Empty);
		gfc.phm.gotoPage (PageState.PAGE_PURCHASE, true);
	}

	private void applyDataToRecord() {
		for (int i = 0; i < targetPanel.transform.Find ("Scroll View/Grid").childCount; i++) {
			// IapPriceData holds pairs per row: entry i*2 is the price and i*2+1 the coins, so row
			// 1 reads entries 2 and 3.
			targetPanel.transform.Find ("Scroll View/Grid").GetChild (i).Find ("Label").GetComponent<UILabel> ().text = LanguageSetting.getString ("DUCK_MONEY_HKD_UNIT") + DataMaster.IapPriceData [i*2];
			targetPanel.transform.Find ("Scroll View/Grid").GetChild (i).Find ("TargetLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("DUCK_MONEY_UNIT") + DataMaster.IapPriceData [(i*2)+1];
		}
	}

	public void handlePurchaseBehavior(int reqIndex) {
		// Without that object the purchase is not tried and "fail" is shown instead.
		if (GameObject.Find ("SDK_Soomla") != null) {
			GameObject.Find ("SDK_Soomla").GetComponent<Sdk_Soomla_PurchaseProcess> ().Soomla_Purchase (gfc, reqIndex);
		} else {
			gfc.phm.showPanel (false, true, false, false, "fail");
		}

	}

}
