// Stand-in for the PathologicalGames pooling add-on (not the real library): PoolManager.Pools
// by name, and SpawnPool, which reuses despawned instances of a prefab or instantiates new ones.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// Pools is a plain Dictionary here, where the real add-on uses its own pool dictionary class
	/// with extra members.
	/// </summary>
	public static class PoolManager
	{
		/// <summary>Every awake SpawnPool by its poolName.</summary>
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

		static PoolManager()
		{
			EngineHost.OnReset += () => Pools.Clear();
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName;

		class Item
		{
			public Transform inst;
			public GameObject prefab;
			public bool spawned;
			public int use;              // counts spawns, so a late timed despawn can tell a new use
			public ParticleSystem particle; // set when spawned as a particle system: despawned when dead
			public AudioSource audio;    // set when spawned as an audio source: despawned when stopped
		}

		readonly List<Item> items = new List<Item>();

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			SpawnPool p;
			if (PoolManager.Pools.TryGetValue(poolName, out p) && p == this) PoolManager.Pools.Remove(poolName);
		}

		public Transform Spawn(Transform prefab)
		{
			return Spawn(prefab, Vector3.zero, Quaternion.identity, null);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			return Spawn(prefab, pos, rot, null);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			return SpawnItem(prefab.gameObject, pos, rot, parent).inst;
		}

		public Transform Spawn(GameObject prefab, Transform parent)
		{
			return SpawnItem(prefab, Vector3.zero, Quaternion.identity, parent).inst;
		}

		public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			return SpawnItem(prefab, pos, rot, parent).inst;
		}

		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			return Spawn(prefab, pos, rot, null);
		}

		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			Item item = SpawnItem(prefab.gameObject, pos, rot, parent);
			item.particle = item.inst.GetComponent<ParticleSystem>();
			item.particle.Play();
			return item.particle;
		}

		public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot)
		{
			Item item = SpawnItem(prefab.gameObject, pos, rot, null);
			item.audio = item.inst.GetComponent<AudioSource>();
			item.audio.Play();
			return item.audio;
		}

		/// <summary>
		/// All prefabs share one list here. A new instance is made whenever none is free, with none
		/// of the preloading, instance limits or culling that the real add-on offers per prefab
		/// pool.
		/// </summary>
		Item SpawnItem(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			items.RemoveAll(i => i.inst == null); // destroyed by someone else
			Item item = items.Find(i => !i.spawned && i.prefab == prefab);
			if (item == null)
			{
				GameObject go = (GameObject)Object.Instantiate(prefab, pos, rot);
				item = new Item { inst = go.transform, prefab = prefab };
				items.Add(item);
			}
			item.spawned = true;
			item.use++;
			item.particle = null;
			item.audio = null;
			item.inst.parent = parent != null ? parent : transform;
			item.inst.position = pos;
			item.inst.rotation = rot;
			item.inst.gameObject.SetActive(true);
			item.inst.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return item;
		}

		public void Despawn(Transform instance)
		{
			Item item = Find(instance);
			if (item == null || !item.spawned) return;
			item.spawned = false;
			item.particle = null;
			item.audio = null;
			instance.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
			instance.parent = transform;
		}

		/// <summary>Despawns after delay seconds of scaled time, unless that use has ended by then.</summary>
		public void Despawn(Transform instance, float delay)
		{
			Item item = Find(instance);
			if (item != null && item.spawned) StartCoroutine(DespawnLater(item, item.use, delay));
		}

		IEnumerator DespawnLater(Item item, int use, float delay)
		{
			yield return new WaitForSeconds(delay);
			if (item.use == use && item.inst != null) Despawn(item.inst);
		}

		public void DespawnAll()
		{
			foreach (Item item in items.ToArray())
				if (item.spawned && item.inst != null) Despawn(item.inst);
		}

		Item Find(Transform instance)
		{
			Item item = items.Find(i => i.inst == instance);
			if (item == null) Debug.LogWarning("SpawnPool " + poolName + ": " + (instance != null ? instance.name : "null") + " was not spawned by this pool");
			return item;
		}

		void Update()
		{
			foreach (Item item in items.ToArray())
			{
				if (!item.spawned || item.inst == null) continue;
				if ((item.particle != null && !item.particle.IsAlive(true)) || (item.audio != null && !item.audio.isPlaying))
					Despawn(item.inst);
			}
		}
	}
}
