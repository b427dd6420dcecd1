/*
 * A waiting state before play. Entering it resumes the game manager and shows the TouchToStart
 * overlay, and leaving it hides the overlay. Back opens Pause, and a tap loads Game concurrently.
 */
using UnityEngine;
using DG.Tweening;

public class TouchToStart : GState {
	public override void Enter (string stateName, bool animated = true) {
		base.Enter (stateName, animated);
		MonoSingleton<GameManager>.instance.Continue ();
		// The overlay is shown and hidden without animation, so it switches instantly.
		m_Manager.ShowOverlay ("TouchToStart", animated: false);
	}

	public override void Exit (string stateName, bool animated = true) {
		base.Exit (stateName, animated);
		m_Manager.HideOverlay ("TouchToStart", animated: false);
	}

	public override void OnKeyBack () {
		base.OnKeyBack ();
		m_Manager.Popup ("Pause");
	}

	public void OnTap () {
		m_Manager.ConcurrentLoad ("Game");
	}
}
