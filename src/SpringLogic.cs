/*
 * Cycles a 1-based menu index through 1 to menuCount, wrapping at both ends. It slides the spring
 * panel along x to match and passes the 0-based index to the background list and the chapter
 * selector.
 */
using UnityEngine;

public class SpringLogic : MonoBehaviour {

	public SpringPanel springPost;
	public float springGap;

	public int menuCount;
	private int currentNumber = 1;

	public BGTextureList bgTexture;
	public ChapterSelector selector;

	public void springRight(){
		currentNumber ++;
		if(currentNumber > menuCount){
			currentNumber = 1;
		}

		// Example: with springGap 800 and index 3, the target x is -1600.
		springPost.target = new Vector3(-1* (currentNumber-1) * springGap , 0 ,0);
		springPost.enabled = true;
		bgTexture.changeBGTexture(currentNumber-1);
		selector.startTween(currentNumber-1);
	}

	public void springLeft(){
		currentNumber --;
		if(currentNumber < 1){
			currentNumber = menuCount;
		}

		springPost.target = new Vector3(-1* (currentNumber-1) * springGap , 0 ,0);
		springPost.enabled = true;
		bgTexture.changeBGTexture(currentNumber-1);
		selector.startTween(currentNumber-1);
	}
}
