/*
 * On start, auto-plays ads via GlobalAdsManager, then shows rentCounterWarning if rentCounter is
 * positive and characterPurchaseChecker returns false.
 */
using Soomla.Store;
using UnityEngine;
using Facebook;
using Facebook.MiniJSON;
using Soomla.Profile;
using CodeStage.AdvancedFPSCounter;

public class AutoAdsPlayer : MonoBehaviour {

	public GameObject rentCounterWarning;

	// Use this for initialization
	void Start () {
		BBBSingleton.instance.GetComponent<GlobalAdsManager>().autoPlayAds();
		if(BBBSingleton.rentCounter > 0){
			if(BBBSingleton.characterPurchaseChecker() == false){
				rentCounterWarning.SetActive(true);
			}
		}
	}
}
