/*
 * Turns a click into a short scale pulse and then a scene change chosen by typeOfButton. OnClick
 * starts delayedLoading once, and isAnimate makes further clicks do nothing until the pulse ends.
 * The coroutine plays the button sound, grows the button to 1.2 times its scale and back over 0.15
 * real seconds each, and sets Time.timeScale to 1. It then loads the main menu, level selection,
 * the current scene, a named level or the next level. The skip case first marks the current level
 * completed with all three star flags set.
 */
using UnityEngine;
using System.Collections;

public class SimpleButton : MonoBehaviour {

	public enum buttonType{
		dumbButton,
		mainMenu,			//Go back to main menu
		levelSelection,		//Go back to level selection
		specificLevel,		//Go into a specific level (Assign by String)
		sameLevel,			//Reload the same level again
		nextLevel,			//Go to next level
		skipLevel			//Skip traversing and unlock next level
	}

	/// <summary>
	/// Defaults to specificLevel, which loads levelNameToLoad.
	/// </summary>
	public buttonType typeOfButton = buttonType.specificLevel;

	public int levelNumber = -1;

	public string levelNameToLoad;

	private Vector3 tempScale;

	private bool isAnimate;

	private int animateStep;


	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// tempScale is captured only while no pulse is running, so a click during the pulse cannot
	/// store the enlarged 1.2 scale as the resting size.
	/// </summary>
	void OnClick(){
		if(!isAnimate){
			tempScale = transform.localScale;
			isAnimate = true;
			StartCoroutine("delayedLoading");
		}
	}

	IEnumerator delayedLoading(){
		//Play button sound
		BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().playButtonSound();

		//Animate button
		iTween.ScaleTo(gameObject ,iTween.Hash("scale", tempScale*1.2f , "time", 0.15f, "ignoretimescale" , true));
		// Waits in real time to match the tweens' ignoretimescale, since Time.timeScale is only
		// set back to 1 after the pulse.
		yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.15f));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", tempScale , "time", 0.15f, "ignoretimescale" , true));
		yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.15f));
		// The flag is cleared before any load starts, so the button accepts clicks again if it
		// survives the scene change.
		isAnimate = false;

		//Time Scale back to normal
		Time.timeScale = 1.0f;
		
		switch(typeOfButton){
		case buttonType.mainMenu:
			MadLevelManager.MadLevel.LoadLevelByNameAsync("MainMenu");
			break;
		case buttonType.levelSelection:
			MadLevelManager.MadLevel.LoadLevelByNameAsync("LevelSelection");
			break;
		case buttonType.sameLevel:
			// Reloads the current scene through Application.LoadLevel rather than MadLevel's async
			// loader.
			Application.LoadLevel(Application.loadedLevelName);
			break;
		case buttonType.specificLevel:
			//Load level without animation (only fade in fade out)
			MadLevelManager.MadLevel.LoadLevelByNameAsync(levelNameToLoad);
			break;
		case buttonType.nextLevel:
			// Tries three routes in order: continue through the extension when it can, else the
			// next Level-type entry in the group, else the next level in order.
			if(MadLevelManager.MadLevel.hasExtension && MadLevelManager.MadLevel.CanContinue()){
				MadLevelManager.MadLevel.Continue();
			}
			else if(MadLevelManager.MadLevel.HasNextInGroup(MadLevelManager.MadLevel.Type.Level)){
				MadLevelManager.MadLevel.LoadNextInGroup(MadLevelManager.MadLevel.Type.Level);
			}
			else{
				MadLevelManager.MadLevel.LoadNextAsync();
			}
			break;
		case buttonType.skipLevel:
			// Uses the same three routes as nextLevel, but each branch first sets star_1 to star_3
			// and the completed flag for the current level, and the last branch goes back to level
			// selection instead of onward.
			if(MadLevelManager.MadLevel.hasExtension && MadLevelManager.MadLevel.CanContinue()){
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_1", true);
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_2", true);
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_3", true);
				MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
				MadLevelManager.MadLevel.Continue();
			}
			else if(MadLevelManager.MadLevel.HasNextInGroup(MadLevelManager.MadLevel.Type.Level)){
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_1", true);
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_2", true);
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_3", true);
				MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
				MadLevelManager.MadLevel.LoadNextInGroup(MadLevelManager.MadLevel.Type.Level);
			}
			else{
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_1", true);
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_2", true);
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_3", true);
				MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
				MadLevelManager.MadLevel.LoadLevelByNameAsync("LevelSelection");
			}
			
			//Reset the unlock gui
			GameManager.ZobjectMan.checkWinLogic();
			break;
		default:
			break;
		}

	}
}
