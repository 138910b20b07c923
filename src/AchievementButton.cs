/*
 * Sets an achievement button's tint and its click action from the Inspector-chosen
 * achievementType, talking to the GooglePlayIntegration component found on the BBBSingleton
 * instance. Start caches the sprite and that component before anything else; OnClick relies on
 * both being set. A loginAndOut button is drawn white when signed in and gray otherwise, both at
 * start and after each click. A starCounter button has no click action; on start it tallies the
 * stars earned in each of three chapters and unlocks the matching star achievement.
 */
using UnityEngine;

public class AchievementButton : MonoBehaviour {
	public achievementType achieveType;
	private GooglePlayIntegration intergrate;
	private UISprite spritePicture;

	// Use this for initialization
	void Start () {
		spritePicture = GetComponent<UISprite>();
		intergrate = BBBSingleton.instance.GetComponent<GooglePlayIntegration>();
		// Start only acts for loginAndOut and starCounter; showAchievement needs no setup beyond
		// the cached references.
		if(achieveType == achievementType.loginAndOut){
			if(intergrate.Authenticated){
				spritePicture.color = Color.white;
			}else{
				spritePicture.color = Color.gray;
			}
		}else if(achieveType == achievementType.starCounter){
			countStars();
		}
	}

	/// <summary>
	/// Runs once per Start, so achievements are only checked when a starCounter button is created.
	/// Each chapter is handled the same way: every level adds one for each of its star_1, star_2
	/// and star_3 flags that is true, so a level is worth 0 to 3.
	/// </summary>
	private void countStars(){
		var allLevelNames = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, "Chapter 1");
		int starSum = 0;
		for (int i = 0; i < allLevelNames.Length; i++) {
			if(MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevelNames[i],"star_1")){
				starSum++;
			}
			if(MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevelNames[i],"star_2")){
				starSum++;
			}
			if(MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevelNames[i],"star_3")){
				starSum++;
			}
		}
		Debug.Log("Chapter 1_"+starSum);

		// The unlock needs a chapter total of exactly 90, which is 30 levels with three stars
		// each.
		if(starSum == 90){
			intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Stars1);
		}

		allLevelNames = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, "Chapter 2");
		starSum = 0;
		for (int i = 0; i < allLevelNames.Length; i++) {
			if(MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevelNames[i],"star_1")){
				starSum++;
			}
			if(MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevelNames[i],"star_2")){
				starSum++;
			}
			if(MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevelNames[i],"star_3")){
				starSum++;
			}
		}
		Debug.Log("Chapter 2_"+starSum);

		if(starSum == 90){
			intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Stars2);
		}

		allLevelNames = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, "Chapter 3");
		starSum = 0;
		for (int i = 0; i < allLevelNames.Length; i++) {
			if(MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevelNames[i],"star_1")){
				starSum++;
			}
			if(MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevelNames[i],"star_2")){
				starSum++;
			}
			if(MadLevelManager.MadLevelProfile.GetLevelBoolean(allLevelNames[i],"star_3")){
				starSum++;
			}
		}
		Debug.Log("Chapter 3_"+starSum);

		if(starSum == 90){
			intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Stars3);
		}
	}

	void OnClick(){
		// Only showAchievement and loginAndOut react to clicks.
		switch(achieveType){
		case achievementType.showAchievement:
			intergrate.CallGFunctions(GooglePlayIntegration.GFunctions.ShowAchievements);
			break;
		case achievementType.loginAndOut:
			// The tint follows the sign-in state after LogIn, as in Start.
			intergrate.CallGFunctions(GooglePlayIntegration.GFunctions.LogIn);
			if(intergrate.Authenticated){
				spritePicture.color = Color.white;
			}else{
				spritePicture.color = Color.gray;
			}
			break;
		}
	}

	/// <summary>
	/// Numbering starts at 1, so a field left at 0 matches no member and neither Start nor OnClick
	/// does anything for it.
	/// </summary>
	public enum achievementType{
		showAchievement = 1,
		loginAndOut,
		starCounter,
	}
}
