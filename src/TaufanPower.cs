using UnityEngine;

public class TaufanPower : MonoBehaviour {
	
	//Will show active when power up
	public GameObject PowerEffect;
	
	//Sound effect of power up
	public AudioClip PowerSound;
	
	//Sementara variable status now power up/ does not power up
	private bool isPowered;

	float Xspeed;
	
	// Use this for initialization
	void Start () {
		isPowered = false;
	}
	
	//Fungsi Power up
	void PowerUpBall2() {
		//Enable Smoke Effect
		PowerEffect.SetActive(true);
		
		//Play Power Effect
		GameManager.ZsceneMan.GetComponent<AudioSource>().PlayOneShot(PowerSound);
		
		// Applied once on power-up; powering down does not undo the speed increase.
		GetComponent<Rigidbody>().velocity *= GetComponent<Ballscript>().kickSpeedMultiplier;

		// The BoxCollider is enabled only while powered.
		GetComponent<BoxCollider>().enabled = true;
		
		isPowered = true;
	}
	
	//Fungsi Power Off
	void PowerDownBall2() {
		//Disable power up effect
		PowerEffect.SetActive(false);
		GetComponent<BoxCollider>().enabled = false;

		isPowered = false;
	}
}
