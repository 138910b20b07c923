using UnityEngine;
using System.Collections;
using PathologicalGames;

/// Example class that spawns/despawns AudioSources.
public class ReallySimpleAudioSpawner : MonoBehaviour {

	public AudioSource prefab;

	// Spawn/Despawn method must be called off of the SpawnPool instance.
	private SpawnPool pool;

	public float spawnInterval = 2;

	void Start() {
		// Needs a SpawnPool component on this same GameObject.
		pool = GetComponent<SpawnPool>();
		StartCoroutine( Spawner() );
	}

	IEnumerator Spawner() {
		while( true ) {
			AudioSource inst = pool.Spawn( prefab, transform.position, transform.rotation );
			// Each instance gets a random pitch between 0.7 and 1.4, so repeated sounds vary.
			inst.pitch = Random.Range(0.7f, 1.4f);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
