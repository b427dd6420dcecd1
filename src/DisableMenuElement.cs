/*
 * Shows or hides its game object when Check runs, based on the first-launch and new-user
 * conditions it is set to use.
 */
using UnityEngine;

public class DisableMenuElement : MonoBehaviour {
	public bool useFirstLauch;
	public bool isFirstLauch;

	public bool useNewUser;
	public bool isNewUser;

	public void Check () {
		gameObject.SetActive (CheckCondition ());
	}

	bool CheckCondition () {
		// Each enabled condition can only hide the object, so with both use flags off it stays
		// active.
		if (useFirstLauch && GTracker.reachEndscreen != isFirstLauch) {
			return false; 
		}

		if (useNewUser && MonoSingleton<PlayerManager>.instance.isNewUser == isNewUser) {
			return false;
		}

		return true;
	}
}
