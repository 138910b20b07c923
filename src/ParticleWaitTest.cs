using System.Collections;
using UnityEngine;
using PathologicalGames;

/// Tests to see if the Wait Until Done works as expected.
public class ParticleWaitTest : MonoBehaviour {

	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	public float spawnInterval = 0.25f;
	
	// Use this for initialization
	IEnumerator Start () {
		// The pool name must match a pool registered with PoolManager; it is looked up once,
		// before the loop.
		SpawnPool particlesPool = PoolManager.Pools[particlesPoolName];

		Vector3 prefabXform = particleSystemPrefab.transform.position;
		Quaternion prefabRot = particleSystemPrefab.transform.rotation;

		ParticleSystem prefab = particleSystemPrefab;

		while(true) {
			// Spawn the first emitter and wait until it dies
			yield return new WaitForSeconds( spawnInterval );
			var emitter = particlesPool.Spawn( prefab, prefabXform, prefabRot );
			// IsAlive(true) also checks child systems, so the next spawn waits until the whole
			// effect has finished, checking every 3 seconds.
			while(emitter.IsAlive(true)) { 
				yield return new WaitForSeconds(3);
			}

			// Now spawn the second emitter and wait for it to despawn.
			var inst = particlesPool.Spawn( prefab, prefabXform, prefabRot );
			// This despawn is delayed by 2 seconds, and the 2 second wait below lines up with it.
			particlesPool.Despawn( inst.transform, 2 );
			yield return new WaitForSeconds(2);

			// Then spawn one more.
			particlesPool.Spawn( prefab, prefabXform, prefabRot );
		}
	}
}
