/*
 * A click toggles the saved control type between 1 and 2; any other value is left unchanged.
 */
using UnityEngine;

public class ChangeControl : MonoBehaviour {
	
	void OnClick () {
		if (BBBSingleton.controlType == 1){
			BBBSingleton.changeControlType(2);
		}
		else if (BBBSingleton.controlType == 2){
			BBBSingleton.changeControlType(1);
		}
	}
	
}
