/*
 * Applies a boss's enrage effect, chosen by typeOfEnrage, each time enrageLogic is called, and
 * plays an optional sound through the shared BBBAudioManager. The enlarge, moreBullet,
 * switchWeapon and useWeaponOnce types change the boss. Other types only raise the counter and
 * play the sound. The weapon types pass the raised counter to EnemyShoot.switchAttack.
 */
using UnityEngine;

public class BossAI : MonoBehaviour {
    public enum enrageType
    {
        enlarge,
        moreBullet,
        moreSpeed,
        specialAttack,
        splitBody,
        spawnChild,
        switchWeapon,
        useWeaponOnce,
    }

    

    public enrageType typeOfEnrage;

    public Transform enlargeTarget;
    public float enlargeMultiplier;

    public Animator bossAnim;

    public AudioClip enrageSound;

    EnemyMove moveCont;
    EnemyShoot shootCont;

    Transform target;

    /// <summary>
    /// Starts at 1 and is raised before the switch, so the first enrage passes 2 to switchAttack,
    /// the second 3.
    /// </summary>
    int enrageCounter = 1;

    public void enrageLogic(){
        enrageCounter++;

        switch (typeOfEnrage)
        {
            case enrageType.enlarge:
                enlargeLogic();
                break;
            case enrageType.moreBullet:
                GetComponent<EnemyShoot>().powerUpAttack();
                break;
            case enrageType.switchWeapon:
                Debug.Log("calling switch weapon");
                GetComponent<EnemyShoot>().switchAttack(enrageCounter);
                break;
            case enrageType.useWeaponOnce:
                GetComponent<EnemyShoot>().switchAttack(enrageCounter);
                GetComponent<EnemyShoot>().usingOneShot = true;
                break;
        }

        if (enrageSound != null)
        {
            BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().Asource.PlayOneShot(enrageSound);
        }
        
    }

    /// <summary>
    /// Scales bullets and body by the same factor, and the factor compounds: with 1.5, two enrages
    /// give 2.25. The boss's own transform is used when enlargeTarget is unset.
    /// </summary>
    void enlargeLogic()
    {
        GetComponent<EnemyShoot>().bulletScaleMultiplier *= enlargeMultiplier;
        if (enlargeTarget == null)
        {
            transform.localScale *= enlargeMultiplier;
        }
        else
        {
            enlargeTarget.localScale *= enlargeMultiplier;
        }
    }

	void damageTaken() {
		// The trigger is set only when an Animator exists on this object or a child.
		if (GetComponentInChildren<Animator>() != null)
			GetComponentInChildren<Animator>().SetTrigger("TakeDamage");
	}

    void init()
    {
        bossAnim = transform.GetComponentInChildren<Animator>();
        moveCont = transform.GetComponent<EnemyMove>();
        shootCont = transform.GetComponent<EnemyShoot>();
    }

    void isDying()
    {
        // Hands the body to physics for the death; requires a Rigidbody on this object.
        if (GetComponent<Rigidbody>().isKinematic)
        {
            GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
