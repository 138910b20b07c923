using UnityEngine;

public class DisableAfterFirst : MonoBehaviour {

	// Use this for initialization
	
	void OnEnable () {
		// Checked on every enable, so hints hide once alreadyPlayed is set.
		if(BBBSingleton.alreadyPlayed == true){
			gameObject.SetActive(false);
		}
	}

}
