/*
 * Each click toggles pause through SceneManager based on the current game state.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	void OnClick(){
		if(SceneManager.GameState != GameManager.gameState.Paused){
			GameManager.ZsceneMan.PauseGame(true);
		}
		else{
			GameManager.ZsceneMan.PauseGame(false);
		}
	}
}
