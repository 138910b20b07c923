using UnityEngine;

/// <summary>
/// Shows the seconds left of the level's time limit, counting down once a second while playing.
/// ObjectiveManager sets secondLeft from the level arguments.
/// </summary>
public class TimeCounter : MonoBehaviour {
	public static float secondLeft;

	public UILabel timeLabel;

	//the label of the active counter, so adjustTime can show the new value
	private static UILabel shownLabel;

	void OnEnable() {
		SceneManager.mGameLoop += countDown;
		shownLabel = timeLabel;
		showTime();
	}

	void OnDisable() {
		SceneManager.mGameLoop -= countDown;
		if (shownLabel == timeLabel) {
			shownLabel = null;
		}
	}

	//Runs once a second while Playing or Dramatic; stops at 0
	void countDown() {
		if (secondLeft > 0) {
			secondLeft--;
		}
		showTime();
	}

	//The "+20 seconds" power-up; targetTime moves too, so the time bonus grows with it
	public static void adjustTime(float seconds) {
		secondLeft += seconds;
		GameManager.ZobjectMan.targetTime += seconds;
		showTime();
	}

	static void showTime() {
		if (shownLabel != null) {
			shownLabel.text = ((int) secondLeft).ToString();
		}
	}
}
