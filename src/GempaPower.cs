/*
 * Shows a power effect while powered and, on power-down, spawns a wall from the GameSingleton pool
 * at this object's position, plays a one-shot sound and despawns the wall after one second.
 */
using UnityEngine;
using PathologicalGames;

public class GempaPower : MonoBehaviour {
		
	public GameObject PowerEffect;
	public AudioClip PowerSound;
	public Transform tembokTanah;


	/// <summary>
	/// Holds the most recently spawned wall; disablePower checks it against null.
	/// </summary>
	private Transform tembokCopy;
	private bool isPowered = false;


	void PowerUpBall2() {
		PowerEffect.SetActive (true);
		isPowered = true;
	}

	void PowerDownBall2() {
		
		PowerEffect.SetActive (false);
		isPowered = false;
		tembokCopy = PoolManager.Pools["GameSingleton"].Spawn(tembokTanah,transform.position,Quaternion.identity);
		GameManager.ZsceneMan.GetComponent<AudioSource>().PlayOneShot(PowerSound);
		PoolManager.Pools["GameSingleton"].Despawn(tembokCopy,1f);

		
	}

	void disablePower(){

		if (tembokCopy!=null){
			GameManager.ZplayMan.specialMode(false);
		}

		GameManager.ZplayMan.specialMode (false);


	}


}
