/*
 * A settings popup whose restore button is hidden at Start and hidden again on each entry when ads
 * are removed.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

public class Setting : GPopup {
	[SerializeField] Button m_ButtonRestore;

	void Start () {
		m_ButtonRestore.gameObject.SetActive (false);
	}

	/// <summary>
	/// Runs UpdateAd after the base entry so the button state is refreshed each time the popup
	/// opens.
	/// </summary>
	public override void Enter (string stateName, bool animated = true) {
		base.Enter (stateName, animated);
		UpdateAd ();
	}

	public void UpdateAd () {
		if (MonoSingleton<GAdManager>.instance.isRemoveAd) {
			m_ButtonRestore.gameObject.SetActive (false);
		}
	}
}
