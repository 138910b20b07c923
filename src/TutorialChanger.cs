/*
 * Pages through parallel arrays of sprite names and descriptions using a 1-based page that wraps
 * at both ends. Start shows the first entry.
 */
using UnityEngine;

public class TutorialChanger : MonoBehaviour {

	public UISprite TutorialImage;
	public UILabel TutorialTExt;

	public string[] ImageName;
	public string[] TutorialDescription;

	private int tutorialPage = 1;

	void Start(){
		TutorialImage.spriteName = ImageName[0];
		TutorialTExt.text = TutorialDescription[0];
	}

	public void switchRight(){
		tutorialPage ++;
		// The page count comes from ImageName only, so TutorialDescription needs at least as many
		// entries. Example: with 4 images, going right from page 4 returns to page 1.
		if(tutorialPage > ImageName.Length){
			tutorialPage = 1;
		}
		
		TutorialImage.spriteName = ImageName[tutorialPage -1];
		TutorialTExt.text = TutorialDescription[tutorialPage -1];

	}

	public void switchLeft(){
		tutorialPage --;
		if(tutorialPage < 1){
			tutorialPage = ImageName.Length;
		}
		
		TutorialImage.spriteName = ImageName[tutorialPage -1];
		TutorialTExt.text = TutorialDescription[tutorialPage -1];

	}
}
