/*
 * When PowerManager raises onSpecial, turns on the trail and fires pooled bullets from just ahead
 * of this object every 0.2 s, then turns the trail off.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class PetirSpecial : MonoBehaviour {
	
	public Transform specialBullet;
	public AudioClip specialSound;

	GameObject ballInScene;
	TrailRenderer trailer;

	void OnEnable()
	{
		PowerManager.onSpecial += specialPower; /// ignite special power
	}
	
	void OnDisable()
	{
		PowerManager.onSpecial -= specialPower;
	}
	void Start(){
		trailer =  GetComponent<TrailRenderer>();
	}
	void Update(){
	}
	void specialPower(){
		trailer.enabled = true;
		StartCoroutine ("autoShootLightning");
		
	}
	IEnumerator autoShootLightning(){

		// Runs 0.4 s per bullet while firing every 0.2 s, so about twice bulletCount shots: 5 plus
		// 2 charges gives 2.8 s and about 14 shots.
		int bulletCount = 5+PetirPower.chargePower;
		PetirPower.chargePower = 0;
		float timer = 0;
		float maxTimer = bulletCount * 0.4f;
		while (timer < maxTimer) {
			shootSpecialOut();
			timer+= 0.2f;
			yield return new WaitForSeconds (0.2f);
		}
		disablePower();
	}
	void shootSpecialOut(){
		Vector3 spawnPos = new Vector3 (transform.position.x, 0.5f, transform.position.z+1);

		Transform bullets = 	PoolManager.Pools ["GameSingleton"].Spawn (specialBullet, spawnPos, transform.rotation, null);	
		// Each shot turns randomly up to 30 degrees either side and flies at twice the bullet's
		// ballSpeed.
		bullets.Rotate(0,Random.Range(-30f,30f),0);
		Vector3 velocity = bullets.forward;
		bullets.GetComponent<Rigidbody>().velocity = velocity * bullets.GetComponent<Ballscript>().ballSpeed * 2;
		GameManager.AudioPlay(specialSound);

	}
	void disablePower(){
		StopAllCoroutines();
		trailer.enabled = false;
	}
}
