/*
 * A share state that puts the social manager's screenshot into the image on entry and starts
 * sharing when shown. The back key closes the popup.
 */
using UnityEngine;
using UnityEngine.Events;

using UnityEngine.UI;
using DG.Tweening;

public class Share : GState {
	[SerializeField] RawImage m_Image;

	public override void Enter (string stateName, bool animated = true) {
		base.Enter (stateName, animated);
		m_Image.texture = MonoSingleton<GSocialManager>.instance.screenshotTexture;
	}

	/// <summary>
	/// Sharing starts automatically every time this state is shown, with no tap needed.
	/// </summary>
	public override void OnShow () {
		base.OnShow ();
		ShareImage ();
	}

	public void ShareImage () {
		MonoSingleton<GSocialManager>.instance.Share (null);
	}

	public override void OnKeyBack () {
		base.OnKeyBack ();
		m_Manager.ClosePopup ();
	}
}
