/*
 * When the attached IAP button reports a completed purchase, this sets the ad manager's remove-ad
 * flag to true.
 */
using UnityEngine;
using UnityEngine.Purchasing;

[RequireComponent (typeof (IAPButton))]
public class ButtonRemoveAd : MonoBehaviour {

	void Awake () {
		GetComponent<IAPButton> ().onPurchaseComplete.AddListener (OnPurchaseComplete);
	}

	void OnPurchaseComplete (Product product) {
		MonoSingleton<GAdManager>.instance.isRemoveAd = true;
	}
}
