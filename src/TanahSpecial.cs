/*
 * On each onSpecial event, spawns a tembokTanah copy from the GameSingleton pool at the first
 * object tagged Ball. One second later it despawns the copy and ends special mode.
 */
using UnityEngine;
using PathologicalGames;

public class TanahSpecial : MonoBehaviour {

	public Transform tembokTanah;

	private Transform tembokCopy;

	void OnEnable () {
		PowerManager.onSpecial += specialPower;
	}

	void OnDisable () {
		PowerManager.onSpecial -= specialPower;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void specialPower() {
		// An object tagged Ball must exist when the event fires.
		Transform ball = GameObject.FindGameObjectWithTag("Ball").transform;
		tembokCopy = PoolManager.Pools["GameSingleton"].Spawn(tembokTanah, ball.position, Quaternion.identity);

		Invoke("disablePower", 1.0f);
	}

	/// <summary>
	/// Only the most recently spawned copy is tracked; the null check skips the despawn when none
	/// exists, but special mode ends either way.
	/// </summary>
	void disablePower() {
		if(tembokCopy != null){
			GameManager.ZplayMan.specialMode(false);
			PoolManager.Pools["GameSingleton"].Despawn(tembokCopy);
		}
		GameManager.ZplayMan.specialMode(false);
	}
}
