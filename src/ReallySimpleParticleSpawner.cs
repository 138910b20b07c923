/*
 * Spawns the prefab from the named pool at this object's position every spawnInterval seconds
 * while the object lives, and none of these spawns is despawned here.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

/// Example class that spawns/despawns particle systems.
public class ReallySimpleParticleSpawner : MonoBehaviour {

	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1;

	void Start() {
		StartCoroutine( ParticleSpawner() );
	}

	IEnumerator ParticleSpawner() {
		while( true ) {
			PoolManager.Pools[poolName].Spawn( prefab, transform.position, transform.rotation );
			yield return new WaitForSeconds(spawnInterval);
		}
	}

}
