/*
 * Turns a sprite into a button: tapping or clicking it plays an elastic scale animation and starts
 * loading the "LevelSelection" level asynchronously.
 */
using UnityEngine;
using MadLevelManager;

public class MadLevelSelection : MonoBehaviour {

	private Vector3 oriSize ;
				
	void Start(){
		// The starting scale is saved so both animations are relative to it.
		oriSize = this.transform.localScale ;
		MadSprite madSprite = GetComponent<MadSprite>();
		// Without a MadSprite, no handlers are attached.
		if( madSprite != null )
			madSprite.onMouseDown += madSprite.onTap = delegate (MadSprite s) {
				loadLevelSelection();
			};
	}
	
	
	void loadLevelSelection(){
		
		MadSprite madSprite = GetComponent<MadSprite>();
			// Targets one and a half times the saved scale, so a scale of 2 grows toward 3.
			madSprite.AnimScaleTo( oriSize * 1.5f,1,MadiTween.EaseType.easeOutElastic );
			MadLevel.LoadLevelByNameAsync("LevelSelection");
		
			madSprite.AnimScaleTo( oriSize ,1,MadiTween.EaseType.easeOutElastic);
		
	}
	
}
