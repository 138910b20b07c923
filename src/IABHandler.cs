/*
 * Starts Soomla's background billing service on enable; a click stops it.
 */
using UnityEngine;
public class IABHandler : MonoBehaviour {
	private void OnEnable () {
		Soomla.Store.SoomlaStore.StartIabServiceInBg ();
		
	}
	
	private void OnClick () {
		Soomla.Store.SoomlaStore.StopIabServiceInBg ();
	}
}
