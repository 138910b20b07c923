using UnityEngine;
using System.Collections;

public class ButtonManager : MonoBehaviour {
	
	public MenuManager menuMan;
	
	public int buttonNumber;
	
	Vector3 tempScale;
	
	private bool isAnimate;
	
	private CharacterSelector charSelect;
	
	public bool checkPurchase;
	
	/// <summary>
	/// Clicks during the bounce animation are ignored, which prevents overlapping coroutines and
	/// double menu changes.
	/// </summary>
	void OnClick(){
		if (!isAnimate){
			// Save the Original Size
		    tempScale = this.transform.localScale;
		
		    // Set that the Animation is a go
		    isAnimate = true;
		
			charSelect = menuMan.GetComponent<CharacterSelector>();
		
		    // Start the Animation Coroutine
		    StartCoroutine("delayedLoading");
		}
	}
	
	/// <summary>
	/// The action runs only after the 0.6 s bounce, so menu changes happen once the animation has
	/// finished.
	/// </summary>
	IEnumerator delayedLoading(){
		
		
		BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().playButtonSound();
		
		//Scale the button up
		iTween.ScaleTo(this.gameObject, tempScale * 1.2f, 0.3f);
		yield return new WaitForSeconds(0.3f);
		
		//Scale it back down
		iTween.ScaleTo(this.gameObject, tempScale, 0.3f);
		yield return new WaitForSeconds(0.3f);
		
		// Flag the Animation is done
		isAnimate = false;
		
		if (!checkPurchase){
			menuMan.changeMenu(buttonNumber);
		}
		else{
			charSelect.characterPurchaseChecker();
		}
		
	}
	
}
