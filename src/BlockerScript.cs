using UnityEngine;

/// <summary>
/// On every blocker. LevelManager tells layout blockers apart by this component.
/// </summary>
public class BlockerScript : MonoBehaviour {

	//set on the "BonusBlocker" prefab: drops a power-up when destroyed
	public bool havePowerUp;

	//Called by HealthManager when the blocker dies
	public void checkDrop() {
		if (havePowerUp) {
			GameManager.ZsceneMan.collectMan.spawnPowerUP(transform.position);
		}
	}

	//Called in bonus mode, after the level is won
	public void bonusDrop() {
		GameManager.ZsceneMan.collectMan.spawnBonusCoin(transform.position);
	}
}
