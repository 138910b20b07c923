/*
 * Initializes Unity Ads in test mode when the object starts and shows an ad as soon as one is
 * ready. ManualAdStart repeats the same sequence on demand.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class AdIntermediate : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",true);
		StartCoroutine(ShowAdWhenReady());
    }

    IEnumerator ShowAdWhenReady() {
        // Polls once per frame with no time limit until an ad is ready.
        while (!Advertisement.IsReady()) {
            yield return null;
        }

        Advertisement.Show();
    }

    public void ManualAdStart(){
       Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",true);
		StartCoroutine(ShowAdWhenReady()); 
    }
}
