/*
 * Initializes Unity Ads in test mode at start and on ManualAdStart. A coroutine then polls each
 * frame until an ad is ready and shows it, while Update logs the whole seconds elapsed on every
 * frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class TESTAds : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID" ,true);
		StartCoroutine(ShowAdWhenReady());
	}
	
	IEnumerator ShowAdWhenReady() {
		while (!Advertisement.IsReady()) {
			yield return null;
		}
		
		Advertisement.Show();
	}
	
	public void ManualAdStart() {
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID" ,true);
		StartCoroutine(ShowAdWhenReady());
	}

	// Update is called once per frame
	void Update () {
		Debug.Log((int)Time.time);
	}
}
