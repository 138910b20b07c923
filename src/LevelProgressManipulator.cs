/*
 * Hooks hover and click handlers onto a MadSprite on the same object, and on click edits the saved
 * level profile according to Adjustment. Depending on the chosen option it clears all progress, or
 * unlocks every level or just those returned for one chapter name. Each option then reloads the
 * current scene, so level icons redraw from the updated profile.
 */
using UnityEngine;


public class LevelProgressManipulator : MonoBehaviour 
{
	/// <summary>
	/// Numbering starts at 1, so the later members are 2 to 5; an Adjustment left at 0 matches no
	/// case and a click does nothing.
	/// </summary>
	public enum adjustType
	{
		ResetAllProfile = 1, UnlockAllProfile, UnlockChapter1, UnlockChapter2, UnlockChapter3
	}
	public adjustType Adjustment;
	
	void Start()
	{
		// Without a MadSprite no handler is attached, so this component never reacts to input.
		MadLevelManager.MadSprite sprite = GetComponent<MadLevelManager.MadSprite>();
		
		if(sprite != null)
		{
			sprite.onMouseEnter += (MadLevelManager.MadSprite s) => {
				// Grows to 1.5 times size over one second on hover; the exit handler scales back
				// to one over the same time.
				sprite.AnimScaleTo(Vector3.one * 1.5f, 1f, MadLevelManager.MadiTween.EaseType.easeOutElastic);
			};
			sprite.onMouseExit += (MadLevelManager.MadSprite s) => {
				sprite.AnimScaleTo( Vector3.one,1f , MadLevelManager.MadiTween.EaseType.easeOutElastic );
			};
			// The chained assignment sets onTap to this handler and also adds the same handler to
			// onMouseDown.
			sprite.onMouseDown += 
				sprite.onTap = (MadLevelManager.MadSprite s) => {
					OnClick();
			};
		}

	}
	
	void OnClick()
	{
		switch (Adjustment)
        {
            case adjustType.ResetAllProfile:
                MadLevelManager.MadLevelProfile.Reset();
                // Reloading after the reset makes the scene show the cleared lock state.
                MadLevelManager.MadLevel.ReloadCurrent();
                break;
            case adjustType.UnlockAllProfile:
                // No group name is given, so every level name is unlocked.
                string[] allLevelNames = MadLevelManager.MadLevel.GetAllLevelNames();

                foreach (string levelName in allLevelNames)
                {
                    MadLevelManager.MadLevelProfile.SetLocked(levelName, false);
                }

                MadLevelManager.MadLevel.ReloadCurrent();
                break;
            case adjustType.UnlockChapter1:
                // Only names returned for the "Chapter 1" group are unlocked; the other chapter
                // cases follow the same pattern with their own names.
                string[] chapter1AllLevelNames = MadLevelManager.MadLevel.GetAllLevelNames("Chapter 1");

                foreach (string levelName in chapter1AllLevelNames)
                {
                    MadLevelManager.MadLevelProfile.SetLocked(levelName, false);
                }

                MadLevelManager.MadLevel.ReloadCurrent();
                break;
            case adjustType.UnlockChapter2:
                string[] chapter2AllLevelNames = MadLevelManager.MadLevel.GetAllLevelNames("Chapter 2");

                foreach (string levelName in chapter2AllLevelNames)
                {
                    MadLevelManager.MadLevelProfile.SetLocked(levelName, false);
                }

                MadLevelManager.MadLevel.ReloadCurrent();
                break;
            case adjustType.UnlockChapter3:
                string[] chapter3AllLevelNames = MadLevelManager.MadLevel.GetAllLevelNames("Chapter 3");

                foreach (string levelName in chapter3AllLevelNames)
                {
                    MadLevelManager.MadLevelProfile.SetLocked(levelName, false);
                }
              	MadLevelManager.MadLevel.ReloadCurrent();
                break;
        }
		

	}
}
