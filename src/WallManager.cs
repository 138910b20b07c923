using UnityEngine;

/// <summary>
/// Holds the arena walls so that bullets can be made to collide with them again.
/// </summary>
public class WallManager : MonoBehaviour {

	public Transform[] walls;

	void Start () {
		GameManager.ZwallMan = this;
	}

	//Same as LevelManager.colliderWithBlockers, for the walls
	public void enableCollideWithWalls(GameObject obj) {
		Collider[] objCols = obj.GetComponents<Collider>();
		foreach (Transform wall in walls) {
			Collider[] wallCols = wall.GetComponents<Collider>();
			for (int i = 0; i < objCols.Length; i++) {
				for (int j = 0; j < wallCols.Length; j++) {
					Physics.IgnoreCollision(objCols[i], wallCols[j], false);
				}
			}
		}
	}
}
