/*
 * Builds each level by spawning pooled copies of a layout transform's children, matched by name
 * against the SpawnPrefabList groups. init picks the layout from ObjectManager's targetScore1,
 * from a test index or at random, and then starts dropObject. dropObject spawns blockers, then
 * enemies, then static objects, with short delays between spawns. It then records the enemy count
 * and tells the scene manager it has finished. Spawned blockers and enemies are kept in lists that
 * HealthManager trims when they despawn, and a random subset of blockers is replaced by the
 * BonusBlocker prefab.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class LevelManager : MonoBehaviour {
    public delegate void OnRestartLevel ();
	public static event OnRestartLevel onRestartLevel;

    /// <summary>
    /// Number of bonus blocker picks; sets the size of chosenBlocker.
    /// </summary>
    public int minimumBonusObject;
    public int[] chosenBlocker;
	private int chosenBonus;
	/// <summary>
	/// -1 uses the level from targetScore1; any other value is a 1-based index into
	/// levelDesignGroup.
	/// </summary>
	public int testLevel = -1;
	public Transform currentLevelDesign;
	public Transform[] levelDesignGroup;

	private Transform activeObject;
	private Transform childObject;
	private SpawnPrefabList prefablist;
	
	/// <summary>
	/// One flag per layout child, set once that child has been spawned so the enemy and static
	/// passes skip it.
	/// </summary>
	private bool[] prefabSpawned;
	private bool ignoreLevelManager = false;

	public List<Transform> blockList;
	public List<Transform> enemyList;

	private int xGrid;
	private int yGrid;
	private int enemyType;
	private int blockerType;

	private int spawnBlocker;
	private int spawnEnemy;

    private List<int> usedValues;
    	
	private void OnEnable () {
        SceneManager.onInitialized += init;
	}
	
	private void OnDisable () {
        SceneManager.onInitialized -= init;
	}
	
	private void Start () {
        GameManager.ZlevelMan = this;
		prefablist = GetComponent<SpawnPrefabList> ();
        chosenBlocker = new int [minimumBonusObject];
	}

	public void restartLevel () {
        // Stops a build in progress before clearing the pool, so no more objects spawn into the
        // emptied level.
        StopCoroutine("dropObject");
        PoolManager.Pools["LevelDesign"].DespawnAll();
        init();
	}

	public void init () {
		// A targetScore1 of -1 or less means a random layout; otherwise it is a 1-based layout
		// index, so 3 selects levelDesignGroup[2].
		if (GameManager.ZobjectMan.targetScore1 <= -1) {
			ignoreLevelManager = true;
		}
		
		if (!ignoreLevelManager) {
			if(testLevel == -1){
                currentLevelDesign = levelDesignGroup [GameManager.ZobjectMan.targetScore1-1];
			}
			else{
				currentLevelDesign = levelDesignGroup[testLevel-1];
			}
            StartCoroutine ("dropObject");
            
		} else {
            currentLevelDesign = levelDesignGroup[Random.Range(0, levelDesignGroup.Length)];
            StartCoroutine ("dropObject");
		}
	}
	
	private void countBlocker (int maxNumber) {
		// Makes minimumBonusObject picks, distinct within this call, from [0, maxNumber). A pick
		// at or above minimumBonusObject is not stored, so that slot stays 0. Example: with
		// minimumBonusObject 2 and picks 4 then 1, chosenBlocker becomes {0, 1}.
		chosenBlocker = new int [minimumBonusObject];
		usedValues = new List<int> ();
		for (int i = 0; i < minimumBonusObject; i++) {
			int chosen = UniqueRandomInt (0, maxNumber);
			if (chosen < minimumBonusObject) {
				chosenBlocker [i] = chosen;
				usedValues.Add (chosen);
			}
		}
	}
	
	public void colliderWithBlockers (Transform bullet) {
		foreach (Transform block in blockList) {
			Collider[] bulletCols = bullet.GetComponents<Collider> ();
			for (int i = 0; i < bulletCols.Length; i++) {
				Collider[] blockCols = block.GetComponents<Collider> ();
				for (int j = 0; j < blockCols.Length; j++) {
					// Passing false turns collision back on between every collider on the bullet
					// and every collider on each listed blocker.
					Physics.IgnoreCollision (bulletCols [i], blockCols [j],false);
				}
			}
		}
	}
	
	/// <summary>
	/// Builds a random arena with no layout. Random.Range with ints excludes the upper bound, so
	/// 1–7 enemies and 5–9 blockers land at x −7 to 6 and z 2 to 6, with blockers at height 2 and
	/// enemies at 3. Like dropObject, it then sets enemyLeft and finishes scene initialisation.
	/// </summary>
	IEnumerator endlessMode () {
		spawnEnemy = Random.Range (1, 8);
		spawnBlocker = Random.Range (5, 10);
        	
		int enemyCount = 0;
		int boxCount = 0;
		
		yield return new WaitForSeconds (0.4f);
		for (int i = 0; i < spawnBlocker; i++) {
			xGrid = Random.Range (-7, 7);
			yGrid = Random.Range (2, 7);
			Vector3 spawnPoint = new Vector3 (xGrid, 2, yGrid);
			blockerType = Random.Range (0, prefablist.blockerGroup.Length);
			blockList.Add(PoolManager.Pools["LevelDesign"].Spawn(
				prefablist.blockerGroup [blockerType],
				spawnPoint, Quaternion.Euler (1, -1, 1)));
		    yield return new WaitForSeconds(0.2f);
			boxCount++;                                                                 
		}
        	
		enemyType = Random.Range (0, prefablist.enemyGroup.Length);
		
        	
		yield return new WaitForSeconds (0.4f);
		for (int i = 0; i < spawnEnemy; i++) {
			xGrid = Random.Range (-7, 7);
			yGrid = Random.Range (2, 7);
			enemyType = Random.Range (0, prefablist.enemyGroup.Length);
			
			
			Vector3 spawnPoint = new Vector3 (xGrid, 3, yGrid);
			Transform enemy = PoolManager.Pools["LevelDesign"].Spawn(
			prefablist.enemyGroup [enemyType],
			spawnPoint, Quaternion.Euler (1, -1, 1));
			// Here the remembered spawn point and rotation are the enemy's own spawn position and
			// rotation.
			enemy.GetComponent<EnemyAI> ().spawningPoint = spawnPoint;
			enemy.GetComponent<EnemyAI> ().spawningRotate = enemy.rotation;
			enemyList.Add (enemy);
			yield return new WaitForSeconds(0.2f); 
			enemyCount++;                                                                      
		}

        GameManager.ZobjectMan.enemyLeft = enemyCount;
		yield return new WaitForSeconds (2f);

        GameManager.ZobjectMan.updateObjective();
        GameManager.ZsceneMan.finishInitialization();
	}
	
	public int UniqueRandomInt (int min, int max) {
		int current = Random.Range(min, max);
		// Loops until it finds an unused value; once every value in the range is used, the last
		// pick is returned.
		while (usedValues.Contains(current) && usedValues.Count < max - min) {
			current = Random.Range (min, max);
		}
		return current;
	}
    	
	private bool checkAvailableBonus (int j) {
		for (int i = 0; i < chosenBlocker.Length; i++) {
			if (chosenBlocker[i] == j) {
				return true;
			}
		}
		return false;
	}

	IEnumerator dropObject () {
	    prefabSpawned = new bool [currentLevelDesign.childCount];
		int enemyCount = 0;
		int boxCount = 0;
        	
		yield return new WaitForSeconds (0.4f);
		// The first pass only counts blockers, so countBlocker knows the range of ordinals to
		// choose from.
		for (int i = 0; i < currentLevelDesign.childCount; i++) {
			childObject = currentLevelDesign.GetChild (i);
			BlockerScript blockerScript = childObject.GetComponent<BlockerScript> ();
			if (blockerScript != null) {
				boxCount++;	
			}
		}
        	
		countBlocker (boxCount);
        	
		boxCount = 0;
		for (int i = 0; i < currentLevelDesign.childCount; i++) {
			childObject = currentLevelDesign.GetChild (i);
			BlockerScript blockerScript = childObject.GetComponent<BlockerScript> ();
			if (blockerScript != null) {
				string searchedBlocker;
				
		      	// boxCount counts the blockers before this one, as countBlocker's picks do.
		      	if (checkAvailableBonus (boxCount)) {
					searchedBlocker = "BonusBlocker";
				} else {
					searchedBlocker = childObject.name;
				}
				for (int j = 0; j < prefablist.blockerGroup.Length; j++) {
					if (searchedBlocker == prefablist.blockerGroup [j].name) {
						blockList.Add(PoolManager.Pools["LevelDesign"].Spawn(
							prefablist.blockerGroup [j],
							childObject.position + Vector3.up * 2, childObject.localRotation));
						prefabSpawned[i] = true;
						yield return new WaitForSeconds(0.05f);					
					}
				}
				boxCount++;
			}
		}
        	
		yield return new WaitForSeconds (0.4f);
		for (int i = 0; i < currentLevelDesign.childCount; i++) {
			if(!prefabSpawned [i]){
			childObject = currentLevelDesign.GetChild (i);
			EnemyAI enemyAI = childObject.GetComponent<EnemyAI> ();
			if (enemyAI != null) {
				for (int j = 0; j < prefablist.enemyGroup.Length; j++) {
					if (childObject.name == prefablist.enemyGroup [j].name) {
						Transform enemy = PoolManager.Pools["LevelDesign"].Spawn(
							prefablist.enemyGroup [j],
							childObject.position, childObject.localRotation);
						// The remembered spawn point is 3 units above the layout position, unlike
						// the spawn itself.
						enemy.GetComponent<EnemyAI> ().spawningPoint = childObject.position + (Vector3.up * 3);
						enemy.GetComponent<EnemyAI> ().spawningRotate = enemy.rotation;
						enemyList.Add (enemy);
                        prefabSpawned[i] = true;
							yield return new WaitForSeconds(0.05f); 
						enemyCount++;
						// Stops at the first name match, so each layout child spawns at most one
						// enemy.
						break;
					}
				}
			}
			}                                                                      
		}

        // The objective counter starts from the enemies actually spawned, not from the layout's
        // child count.
        GameManager.ZobjectMan.enemyLeft = enemyCount;
        	
		for (int i = 0; i < currentLevelDesign.childCount; i++) {
			if(!prefabSpawned [i]){
				childObject = currentLevelDesign.GetChild (i);
				for (int j = 0; j < prefablist.staticGroup.Length; j++) {
					if (childObject.name == prefablist.staticGroup [j].name) {
						// Static objects spawn without a delay and are not added to any list.
						PoolManager.Pools["LevelDesign"].Spawn(
						prefablist.staticGroup [j],
						childObject.position, childObject.localRotation);
						prefabSpawned[i] = true;
					}
				}
			}
		}
		// Waits one second after the last spawn before updating the objective and ending scene
		// initialisation.
		yield return new WaitForSeconds (1f);

        GameManager.ZobjectMan.updateObjective();
        GameManager.ZsceneMan.finishInitialization();
	}
	
}
