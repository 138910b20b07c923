/*
 * Holds one character's tuning values, effects and sounds set in the inspector, and on Start
 * registers itself as GameManager.ZplaySet so other scripts read the active character's settings.
 */
using UnityEngine;

public class PlayerSetting : MonoBehaviour {
	public int CharMoveSpeed,CharClickSpeed;

	public GameObject AimingParticle;
	public AudioClip AimingSound;
	public Transform ProjectilePrefab;
	public int  MaxShootAngle;
	public float ProjectileSpeed;
	public AudioClip ShootSound;
	public GameObject KickParticle;
	public AudioClip KickSound;
	public AudioClip InjuredSound;
	public AudioClip DeathSound;
	public GameObject InjuredParticle;
	public GameObject DeathParticle;
	public GameObject FullEnergyParticle;
	public AudioClip SpecialSound;
	public AudioClip LoseSound;
	public AudioClip WinSound;

	// Use this for initialization
	void Start () {
		GameManager.ZplaySet = this;
	}
}
