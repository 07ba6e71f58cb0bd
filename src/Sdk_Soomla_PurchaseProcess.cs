using UnityEngine;

/// <summary>
/// Coin purchase through the store, on the "SDK_Soomla" object. A paid purchase is sent to the
/// server (pay_coin), which credits the coins; this class credits nothing itself.
/// </summary>
public class Sdk_Soomla_PurchaseProcess : MonoBehaviour {

	// Store product of coin pack N (the pack's row on the purchase page).
	private const string PRODUCT_ID_PREFIX = "coin_pack_";

	public void Soomla_Purchase(MainPageUseMainFlow gfc, int reqIndex) {
		string productId = PRODUCT_ID_PREFIX + reqIndex;
		Soomla.SoomlaStore.BuyMarketItem(productId,
			receipt => {
				// The receipt goes to the server, which checks it and answers with the coins.
				gfc.StartCoroutine(gfc.ienum_action.WaitToPayCoin(receipt));
			},
			cancelledId => {
				gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("soomla_payment_cancel"));
			});
	}
}
