/*
 * Toggles a power effect; each power-up adds to the static charge PetirSpecial spends as extra
 * shots.
 */
using UnityEngine;

public class PetirPower : MonoBehaviour {
		
	public GameObject PowerEffect;
	public AudioClip PowerSound;

	public static int chargePower;
	void PowerUpBall2(){
		PowerEffect.SetActive(true);
		GameManager.ZsceneMan.GetComponent<AudioSource>().PlayOneShot(PowerSound);
		chargePower++;
	}	
	void PowerDownBall2(){		
		PowerEffect.SetActive(false);		
	}
}
