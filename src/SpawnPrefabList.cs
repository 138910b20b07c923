/*
 * Holds three inspector-assigned prefab arrays for blockers, enemies and static objects, with no
 * logic of its own.
 */
using UnityEngine;

public class SpawnPrefabList : MonoBehaviour {

	public Transform[] blockerGroup;
	public Transform[] enemyGroup;
	public Transform[] staticGroup;
}
