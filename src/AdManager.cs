/*
 * Wraps Unity Ads for a test scene. Awake caches the TestText label and only logs the ad system's
 * state; initialization happens inside ManualAdStart or ManualRewardAdStart, right before the
 * requested zone is shown. A finished ad grants the player one unit of the first store currency
 * through the Soomla store.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdManager : MonoBehaviour {
    private string gameID = "00000";

	Text message;

    [SerializeField]
    private string gameIDAndoird = "YOUR_UNITY_ADS_GAME_ID";
    [SerializeField]
    private string gameIDiOS = "00000";

    void Start() {
    }

	void Awake()
    {
		message = GameObject.Find("TestText").GetComponent<Text>();

		// gameID is always taken from the Android field, here and in ActivateAdButtons; gameIDiOS
		// is never read.
		gameID = gameIDAndoird;

		if (!Advertisement.isSupported){
			Debug.LogWarning("Unity Ads is not supported on the current runtime platform.");
		}else if (Advertisement.isInitialized){
			Debug.LogWarning("Unity Ads is already initialized.");
		}else if (string.IsNullOrEmpty(gameID)){
			Debug.LogError("The game ID value is not set. A valid game ID is required to initialize Unity Ads.");
		}
    }

    // Show an ad, if it's ready.
    public void ShowAd(string zone = "")
    {
        // An empty zone becomes null so the ad system uses its default placement.
        if (string.Equals(zone, string.Empty))
            zone = null;

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;

		// If no ad is ready yet nothing is shown and there is no retry; the manual start methods
		// call this in the same frame as Initialize.
		if (Advertisement.IsReady(zone))
		    Advertisement.Show(zone,options);
    }

	// Implement a function for acting on the value returned from the callback function.
	void AdCallbackhandler(ShowResult result)
	{
		// Only Finished gives a reward; Skipped and Failed only log.
		switch(result)
		{
		case ShowResult.Finished:
			Debug.Log("Ad Finished. Rewarding player...");
			Soomla.Store.StoreInventory.GiveItem (Soomla.Store.StoreInfo.Currencies [0].ItemId, 1);
			break;
			
		case ShowResult.Skipped:
			Debug.Log("Ad skipped. Son, I am dissapointed in you");
			break;

		case ShowResult.Failed:
			Debug.Log("I swear this has never happened to me before");
			break;
		}
	}

    IEnumerator WaitForAd()
    {
        // Saves the time scale so it can be restored once the ad stops showing.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }
	
    public void ManualAdStart(){
        // The second argument turns on test mode.
        Advertisement.Initialize(gameID, true);

        ShowAd("defaultZone");
    }

	public void ManualRewardAdStart(){
		Advertisement.Initialize(gameID, true);
		
		ShowAd("rewardedVideoZone");
	}

	/// <summary>
	/// Sets the label and makes the objects named Button1 and Button2 clickable, then repeats the
	/// same state checks as Awake without initializing.
	/// </summary>
	public void ActivateAdButtons(){
		message.text = "ACTIVATED";
		GameObject.Find("Button1").GetComponent<Button>().interactable = true;
		GameObject.Find("Button2").GetComponent<Button>().interactable = true;

		gameID = gameIDAndoird;
		
		if (!Advertisement.isSupported){
			Debug.LogWarning("Unity Ads is not supported on the current runtime platform.");
		}else if (Advertisement.isInitialized){
			Debug.LogWarning("Unity Ads is already initialized.");
		}else if (string.IsNullOrEmpty(gameID)){
			Debug.LogError("The game ID value is not set. A valid game ID is required to initialize Unity Ads.");
		}
	}
}
