using UnityEngine;
using UnityEngine.UI;

public class GameModeManager : MonoBehaviour {

	/// <summary>
	/// The five modes a round can run in.
	/// </summary>
	public enum Gamemode{
		normal,
		bossFight,
		endlessMode,
		penaltyShootOut,
		dodgingGame
	};
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void switchGameMode(){
	
	}

	
}
