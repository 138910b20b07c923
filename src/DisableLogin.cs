/*
 * On profile login, hides this object and shows enableThis.
 */
using Soomla.Profile;
using UnityEngine;
using CodeStage.AdvancedFPSCounter;

public class DisableLogin : MonoBehaviour {

	public GameObject enableThis;

	// Use this for initialization
	void Start () {
		ProfileEvents.OnLoginFinished += onLoginFinished;
	}

	/// <summary>
	/// Unsubscribes so the static event stops calling this destroyed object.
	/// </summary>
	void OnDestroy () {
		ProfileEvents.OnLoginFinished -= onLoginFinished;
	}

	void onLoginFinished(UserProfile UserProfile, string payload){
		gameObject.SetActive(false);
		enableThis.SetActive(true);
	}
}
