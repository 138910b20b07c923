using UnityEngine;
using System.Collections;

public class BBBAds : MonoBehaviour {
	public bool isCocoaDoubler;
	public RewardManager rewardMan;
	public UILabel adsText;
	public GameObject continueGame;

	void OnEnable(){
		// The event is static, so every enabled BBBAds receives each ad result.
		GlobalAdsManager.onAdsEvent += AdsResult;
	}

	void OnDisable(){
		GlobalAdsManager.onAdsEvent -= AdsResult;
	}

	void Start(){
		// OnClick only shows the reward ad while retryCount is at most 1.
		BBBSingleton.retryCount = 1;
	}

	public void ManualAdStart()
	{
		BBBSingleton.instance.GetComponent<GlobalAdsManager>().ShowAd("defaultZone");
	}
	
	IEnumerator ManualRewardAdStart()
	{
		BBBSingleton.instance.GetComponent<GlobalAdsManager>().ShowAd("rewardVideoAds");
		yield return null;
	}
	
	private void AdsResult(int result)
	{
		switch(result)
		{
			case 1:						// Result OK, the user has viewed the ad, you should give the reward
				Debug.Log("Ad Finished. Rewarding player...");
				if(!isCocoaDoubler){
					adsText.text = "Success! \n Get 1 life";
					continueGame.SetActive(true);
					// Deactivating this object runs OnDisable, which unsubscribes it from later
					// results.
					gameObject.SetActive(false);

					GameManager.ZsceneMan.continueGame ();
				} 
				else {
					adsText.text = "Success! Your cocoa earned now are doubled";
					gameObject.SetActive(false);

					// A multiplier of 2 doubles the cocoa earned; updateLabel refreshes the
					// display.
					rewardMan.cocoaMultiplier = 2;
					rewardMan.updateLabel();
				}
				break;
			case 2:						// Result Skipped, the user skipped the ad, you should not give the reward
				Debug.Log ("Ad skipped. Son, I am dissapointed in you");
				break;
			case 0:						// Result Failed, the ad wasn't correctly shown due to connection issues, unexisting ad, etc.
				Debug.Log ("I swear this has never happened to me before");
				break;
		}
	}

	void OnClick(){
		if(BBBSingleton.retryCount <= 1){
			StartCoroutine("ManualRewardAdStart");
		} else {
			adsText.text = "No more free continue";
		}
	}
}
