/*
 * Registers itself with the SceneManager on the same object and spawns power-ups from the
 * "GameSingleton" pool at a given position.
 */
using UnityEngine;
using PathologicalGames;

public class CollectableManager : MonoBehaviour {
	
	public Transform[] PowerUP;
	
	// Use this for initialization
	void Start () {
        transform.GetComponent<SceneManager>().collectMan = this;
	}
	
	public void spawnPowerUP(Vector3 spawnPosition){
		int powerNumber = Random.Range(0, PowerUP.Length);
		
		// Index 2 is kept for the bonus coin, so random spawns reroll until they get another
		// index.
		while (powerNumber == 2){
			powerNumber = Random.Range(0, PowerUP.Length);
		}
		
		Transform thisPowerUP = PowerUP[powerNumber];
			
		Transform instancePowerUP =
			PoolManager.Pools["GameSingleton"].Spawn(thisPowerUP);
		
		instancePowerUP.position = spawnPosition;
	}
	
	public void spawnBonusCoin(Vector3 spawnPosition){
		// PowerUP needs at least three entries for this fixed index.
		Transform thisPowerUP = PowerUP[2];
			
		Transform instancePowerUP =
			PoolManager.Pools["GameSingleton"].Spawn(thisPowerUP);
		
		instancePowerUP.position = spawnPosition;

        // Starts the coin's bonus only after it has been positioned.
        instancePowerUP.GetComponent<PowerUpScript>().bonusStart();
	}
}
