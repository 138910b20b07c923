/*
 * One of a pair of control buttons; the button matching the saved control type is shown grey.
 */
using UnityEngine;

public class ControlChanger : MonoBehaviour {
	
	public int controlNumber;
	
	public UISprite thisSprite;
	public UISprite otherSprite;
	
	// Use this for initialization
	void Start () {
		// At Start only this sprite is greyed when it matches; the other is left as it is.
		if (BBBSingleton.controlType == controlNumber){
			thisSprite.color = Color.gray;
		}
	}
	
	void OnClick(){
		BBBSingleton.changeControlType(controlNumber);
		
		thisSprite.color = Color.gray;
		otherSprite.color = Color.white;
	}
}
