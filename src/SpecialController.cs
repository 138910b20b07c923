/*
 * While isPlayerSpecial is set, each mouse-button release whose ray hits a Blocker or Enemy within
 * 100 units raises onSpecial and spends one charge. When no charges are left, the next frame turns
 * special mode off and refills SpecialLeft from SpecialCount.
 */
using UnityEngine;

public class SpecialController : MonoBehaviour {

	public delegate void OnSpecialUsed();
	public static event OnSpecialUsed onSpecial;

	private GooglePlayIntegration intergrate;

	public PlayerManager playerMan;

	public bool isPlayerSpecial;

	public int SpecialType;
	public float SpecialDuration;
	public float SpecialCooldown;
	public float SpecialDelay;

	public int SpecialCount = 5;
	public int SpecialLeft;

	public ParticleSystem lightningSpecial;
	public ParticleSystem windSpecial;
	public ParticleSystem earthSpecial;

	public AudioClip lightningSound;

	void Start(){
		intergrate =  BBBSingleton.instance.GetComponent<GooglePlayIntegration>();
		SpecialLeft = SpecialCount;
	}

	
	void Update () {
		if(isPlayerSpecial){
			if(SpecialLeft >= 1){
				if(Input.GetMouseButtonUp(0)){
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit fingerHit;
					
					if(Physics.Raycast(ray, out fingerHit, 100)){
						if(fingerHit.transform.CompareTag("Blocker") || fingerHit.transform.CompareTag("Enemy")){
							onSpecial(); 
							SpecialLeft --;
						}
					}
				}
			}
			else{
				// Example: with SpecialCount 5, the fifth hit leaves 0, and on the following frame
				// special mode ends and SpecialLeft returns to 5.
				GameManager.ZplayMan.specialMode(false);	
				SpecialLeft = SpecialCount;
			}
		}
	}

}
