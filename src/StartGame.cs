/*
 * On click, hides disableThis and either shows enableThis or, when it is unset, starts the camera
 * and enables every listed booster; the button sound plays either way.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

	public GameObject disableThis;
	public GameObject enableThis;

	public BuyBooster[] boosterList;

	void OnClick(){
		disableThis.SetActive(false);

		if(enableThis == null){
			GameManager.ZsceneMan.startCamera();

			if(boosterList.Length != 0){
				for(int i=0; i<boosterList.Length; i++){
					boosterList[i].enableBooster();
				}
			}
		}
		else{
			enableThis.SetActive(true);
		}

		//Play button sound
		BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().playButtonSound();
	}
}
