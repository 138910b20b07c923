/*
 * Initializes Unity Ads with the Android game ID and shows ads by placement, either once the
 * played-level counter passes 5 in autoPlayAds or on request. Results arrive through
 * AdCallbackhandler, which maps them to an int code and raises the static onAdsEvent for
 * listeners.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class GlobalAdsManager : MonoBehaviour
{
	public delegate void OnAdsEvent(int result);
	public static event OnAdsEvent onAdsEvent;

	int resultBool;
	int adsResult = -1;
	string gameID = "00000";

	[SerializeField]
	string gameIDAndoird = "YOUR_ANDROID_GAME_ID";
	[SerializeField]
	string gameIDiOS = "YOUR_IOS_GAME_ID";
	
	void Start()
	{
		gameID = gameIDAndoird;
		BBBSingleton.retryCount = 1;
		Advertisement.Initialize(gameID, true);
	}
	public void autoPlayAds()
	{
		// Counts plays: starting from 0, calls one to five raise the counter to 5, and the sixth
		// makes it 6, which shows the reward ad and resets the counter to 0.
		BBBSingleton.levelPlayed++;
		if (!BBBSingleton.alreadyPlayed) {
			BBBSingleton.alreadyPlayed = true;
		}
		if (BBBSingleton.levelPlayed > 5)
		{
			ShowAd("rewardVideoAds");
			BBBSingleton.levelPlayed = 0;
		}
	}
	public int ShowAd(string zone = "")
	{
		// An empty zone becomes null, so IsReady and Show receive null instead of an empty
		// placement name.
		if (string.Equals(zone, string.Empty))
		{
			zone = null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;

		Debug.Log(zone);
		
		if (Advertisement.IsReady(zone))
		{
			Advertisement.Show(zone, options);
			return adsResult;
		}
		else
		{
			return -1;
		}
	}
	/// <summary>
	/// Result codes are 1 for finished, 2 for skipped and 0 for failed; the code is passed on only
	/// when onAdsEvent has subscribers.
	/// </summary>
	void AdCallbackhandler(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("Ad Finished. Rewarding player...");
			adsResult = 1;
			break;
		case ShowResult.Skipped:
			Debug.Log("Ad skipped. Son, I am dissapointed in you");
			adsResult = 2;
			break;
		case ShowResult.Failed:
			Debug.Log("I swear this has never happened to me before");
			adsResult = 0;
			break;
		}

		if (onAdsEvent != null) {
			onAdsEvent(adsResult);
		}
	}
	IEnumerator WaitForAd()
	{
		// Pauses the game by setting the time scale to zero until the ad stops showing, then
		// restores the saved scale.
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		
		yield return null;
		
		while (Advertisement.isShowing)
			yield return null;
		
		Time.timeScale = currentTimeScale;
	}

	public void ManualAdStart ()
	{
		ShowAd ("defaultZone");
	}


	public void ManualRewardAdStart()
	{
		ShowAd("rewardVideoAds");
	}

	public void ActivateAdButtons()
	{

		gameID = gameIDAndoird;

		
		if (!Advertisement.isSupported)
		{
			Debug.LogWarning("Unity Ads is not supported on the current runtime platform.");
		}
		else if (Advertisement.isInitialized)
		{
			Debug.LogWarning("Unity Ads is already initialized.");
		}
		else if (string.IsNullOrEmpty(gameID))
		{
			Debug.LogError("The game ID value is not set. A valid game ID is required to initialize Unity Ads.");
		}
	}
}
