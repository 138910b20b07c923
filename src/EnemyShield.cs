/*
 * Switches an enemy's shield on and off for as long as the component is enabled. Each
 * swappingShield run waits, then flips HealthManager.isShield, the visual effect and a sound
 * through toggleShield. It then starts itself again until OnDisable stops it.
 */
using UnityEngine;
using System.Collections;

public class EnemyShield : MonoBehaviour {

    public GameObject shieldEffect;

    public HealthManager healthMan;
    public float shieldTimer;


    private float timeCounter;
    private bool shield;
    private bool wait = true;

    public AudioClip shieldUp;
    public AudioClip shieldDown;

	// Use this for initialization
	void Start () {
        healthMan = transform.GetComponent<HealthManager>();
        toggleShield(false);

	}




    void OnEnable()
    {
        // wait is reset on every enable, so a re-enabled enemy gets the longer first delay of
        // three times shieldTimer again.
        wait = true;
        StartCoroutine("swappingShield");
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }



    //Turn Off / On Shield effect
    IEnumerator swappingShield()
    {
        //wait for sometimes first
        if (wait)
        {
            yield return new WaitForSeconds(shieldTimer* 3);
            wait= false;
        }
       
        else
        {
            // Random.Range with int arguments excludes the maximum, so each later wait is
            // shieldTimer plus 4, 5 or 6 seconds.
            yield return new WaitForSeconds(shieldTimer + Random.Range(4, 7));
        }
        toggleShield(!shield);
        StartCoroutine("swappingShield");
    }

    public void toggleShield(bool isShield)
    {
        healthMan.isShield = isShield;
        shieldEffect.SetActive(isShield);
        shield = isShield;

        if (isShield)
        {
            GameManager.AudioPlay(shieldUp);
        }
        else
        {
            GameManager.AudioPlay(shieldDown);
        }
    }
}
