/*
 * Clicking sets the shared alreadyPlayed flag, which DisableAfterFirst checks when enabled.
 */
using UnityEngine;

public class DisablePlayOnce : MonoBehaviour {

	void OnClick () {
		BBBSingleton.alreadyPlayed = true;
	}
}
