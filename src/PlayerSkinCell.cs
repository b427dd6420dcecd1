/*
 * A carousel cell that displays a skin's player model. CheckAndSpawnPlayer spawns the skin prefab
 * under root and replaces any model whose name differs. RemovePlayer hands the model back to the
 * player manager. AnimateToPosition freezes the Scroll animation at a given normalized time.
 */
using UnityEngine;

[RequireComponent (typeof (Animator))]
public class PlayerSkinCell : GCarouselViewCell {
	[HideInInspector]
	public GameObject player;

	public Transform root;

	static int s_ScrollStateHash = Animator.StringToHash ("Scroll");

	private Animator m_Animator;
	/// <summary>
	/// Set on quit so RemovePlayer stops despawning during shutdown.
	/// </summary>
	private bool m_IsApplicationClose;

	protected void Awake() {
		m_Animator = GetComponent<Animator> ();
	}

	public void RemovePlayer () {
		// Skips despawning once the application is quitting or when no player manager instance
		// exists.
		if (player != null && !m_IsApplicationClose && MonoSingleton<PlayerManager>.instance != null) {
			MonoSingleton<PlayerManager>.instance.Despawn (player);
			player = null;
		}
	}

	protected void OnApplicationQuit () {
		m_IsApplicationClose = true;
	}

	public void AnimateToPosition (float pos) {
		m_Animator.Play (s_ScrollStateHash, -1, pos);
		// A speed of zero holds the pose at pos instead of letting the animation play on.
		m_Animator.speed = 0;
	}

	public void CheckAndSpawnPlayer (int index) {
		PlayerSkin skin = MonoSingleton<PlayerManager>.instance.skins [index];

		// if there's no player or different player
		if (player == null || (player.name != skin.prefab.name)) {
			// despawn to spawn '
			RemovePlayer ();

			player = MonoSingleton<PlayerManager>.instance.Spawn (skin.prefab);
			player.transform.SetParent (root);
			player.transform.localPosition = Vector3.zero;
			player.transform.localRotation = Quaternion.identity;
			player.transform.localScale = Vector3.one;

			Player p = player.GetComponent<Player> ();
			if (p) {
				// The last skin in the list gets no unlock-material update.
				if(index != MonoSingleton<PlayerManager>.instance.skins.Length - 1)
					p.SetUnLockMaterial(MonoSingleton<PlayerManager>.instance.SkinAvaiable(index));

				p.OnStoreDisplay ();
			}
		}
	}
}
