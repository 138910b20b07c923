/*
 * Static fields hold the scene's shared managers and settings. Each manager stores itself in its
 * slot when it starts: PowerManager.Start sets ZpowerMan, and SceneManager.Start sets ZsceneMan
 * and ZaudioMan. Other scripts reach those managers through these fields, so a slot read before
 * its owner's Start is null.
 */
using UnityEngine;
using BBBLevel;
using BBBInput;
using BBBManager;
using BBB.Audio;

public static class GameManager
{
	public static SceneManager ZsceneMan;
	public static PlayerManager ZplayMan;
	public static GuiManager ZguiMan;
	public static CollectableManager ZcollectMan;
	public static ObjectiveManager ZobjectMan;
	public static LevelManager ZlevelMan;
	public static InputManager ZinputMan;
	public static BBBAudioManager ZaudioMan;
	public static WallManager ZwallMan;
	public static MovementController ZmoveCont;
	public static ShooterController ZshootCont;
	public static KickerController ZkickCont;
	public static PowerManager ZpowerMan;
	public static PlayerSetting ZplaySet;
	public static float GlobalSpeed;
	public static bool isAutoMove;

	/// <summary>
	/// SceneManager.changeGameState(int) casts an int straight to this enum, so the numbers matter:
	/// passing 3 selects Playing.
	/// </summary>
	public enum gameState
	{
		Paused = 0,
		Initialization = 1,
		Aiming = 2,
		Playing = 3,
		Uncontrollable = 4,
		Dramatic = 5,
		Bonus = 6,
		Ending = 7,
	}

	public static void AudioPlay(AudioClip clip)
	{
		ZaudioMan.Asource.PlayOneShot(clip);
	}

}
