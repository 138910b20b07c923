/*
 * While powered, pulls the ball's rigidbody sideways toward the player on each LateUpdate;
 * PowerUpBall2 and PowerDownBall2 switch the pull and its effect on and off, and powering up also
 * plays a sound.
 */
using UnityEngine;
using PathologicalGames;

public class AnginPower : MonoBehaviour {
	
	public AudioClip PowerSound;
	public GameObject PowerEffect;

	bool isPowered;
	float Xspeed;

	// Use this for initialization
	void Start () {
		isPowered = false;
	}
	
	void LateUpdate () {
		if (isPowered) {
			GetDistanceHorizontal();
			Vector3 temp = GetComponent<Rigidbody>().velocity;
			// Example: player at x=4 and ball at x=0 give an x velocity of 2; vertical speed
			// becomes zero and z speed is kept.
			GetComponent<Rigidbody>().velocity = new Vector3(Xspeed * 0.5f,0f,temp.z) ;
		}
	}

	private void GetDistanceHorizontal()
	{
		Xspeed = GameManager.ZplayMan.transform.position.x - transform.position.x;
	}

	void PowerUpBall2()
	{
		PowerEffect.gameObject.SetActive(true);
		GameManager.ZsceneMan.GetComponent<AudioSource>().PlayOneShot(PowerSound);
		isPowered = true;
	}

	void PowerDownBall2()
	{
		PowerEffect.gameObject.SetActive(false);
		isPowered = false;
	}
}
