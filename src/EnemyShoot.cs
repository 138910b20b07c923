/*
 * Fires an enemy's bullets from a pool, with the active weapon held in EnemyShoot's own public
 * fields. shootMechanic bundles the same settings so a weapon can be saved or swapped in. Start
 * copies the starting weapon into tempShootMechanic, switchAttack loads one from shootList, and
 * resetShooter restores the saved one when usingOneShot is set. A shot runs aiming, then the
 * shootBullet coroutine, then waitingShootCooldown, which sets EnemyAI.useShoot back to true.
 * spawnBullet takes each bullet from the GameSingleton pool and hands it to its EnemyBullet
 * component, and movement pauses go through EnemyMove.moveSpeedModifier.
 */
using UnityEngine;
using System.Collections;
using System;
using PathologicalGames;

[Serializable]
public class shootMechanic
{
    /// <summary>
    /// Mirrors EnemyShoot's weapon fields except bulletScaleMultiplier, which a weapon change
    /// leaves as it is.
    /// </summary>
    public EnemyShoot.shootType typeOfShoot;
    public Transform[] shootingCannon;
    public AudioClip chargingSound;
    public GameObject chargingObject;
    public Transform bullet;
    public ParticleSystem shootEffect;
    public AudioClip attackSound;
    public Vector3 defaultScale;

    public float shootCooldown = 1.0f;
    public float chargingTime = 0.5f;
    public float bulletSpeed = 1.0f;
    public int bulletCount = 1;
    public float bulletGap = 0.5f;
    public float bulletDuration = 3.0f;
}

public class EnemyShoot : MonoBehaviour {

    public enum shootType
    {
        straight = 0,
        homing = 1,
        sweep = 2,
        spread = 3,
        upward = 4,
        spinning = 5,
        shotgun =6,
        /// <summary>
        /// Implicitly numbered 7, following shotgun.
        /// </summary>
        randomSpin
        
    };

    //list of shoot
    public shootMechanic[] shootList;
    /// <summary>
    /// Snapshot of the starting weapon. It holds references, so the cannon array and prefabs are
    /// shared with the live fields rather than copied.
    /// </summary>
    public shootMechanic tempShootMechanic;


    /// <summary>
    /// Checked by resetShooter after each cooldown. When true, the saved default weapon is restored
    /// and the flag is cleared.
    /// </summary>
    public bool usingOneShot;

	public shootType typeOfShoot;

    public float shootCooldown = 1.0f;
    public Transform[] shootingCannon;
    public AudioClip chargingSound;
    public GameObject chargingObject;
    public float chargingTime = 0.5f;

    public Transform target;
    public Transform bullet;
    public ParticleSystem shootEffect;
    public float bulletSpeed = 1.0f;
    public int bulletCount = 1;
    public float bulletGap = 0.5f;
    public float bulletDuration = 3.0f;
    public float bulletScaleMultiplier = 1.0f;
    public Vector3 defaultScale;

    public AudioClip attackSound;

    private Animator enemyAnim;
    private EnemyAI enemyMan;
    private Transform bulletFired;
    private float bulletShot;
    private Vector3 bulletDirection;
    private Quaternion oriRotation;
    private float rotateAmount;

    /// <summary>
    /// Range for the extra random delay added to shootCooldown, filled from EnemyAI in Start.
    /// </summary>
    private float minRandomTimer;
    private float maxRandomTimer;

    // Use this for initialization
	void Start () {
        enemyMan = transform.GetComponent<EnemyAI>();
        enemyAnim = transform.GetComponentInChildren<Animator>();
        oriRotation = transform.rotation;

        if (bullet)
        {
            defaultScale = bullet.localScale;
        }
	
        minRandomTimer = enemyMan.minTimer;
        maxRandomTimer = enemyMan.maxTimer;

	    // Equal timers, or a zero minimum, are replaced by random ones: a minimum in [0,2] and a
	    // maximum up to 2 more, e.g. 0.8 and 2.1, giving each enemy its own range.
	    if (minRandomTimer == maxRandomTimer || minRandomTimer == 0f)
	    {
	        minRandomTimer = UnityEngine.Random.Range(0.0f, 2.0f);
	        maxRandomTimer = minRandomTimer + UnityEngine.Random.Range(0.0f, 2.0f);
	    }

        //when starting save the original weapon
        saveDefaultWeapon();

	}


    /// <summary>
    /// prevent enemy from shooting while dying
    /// </summary>
    private void isDying()
    {
        StopAllCoroutines();
    }

    public void specialAttack(shootMechanic mechanic)
    {
    }

    public void saveDefaultWeapon()
    {
        tempShootMechanic.shootCooldown = shootCooldown;
        tempShootMechanic.typeOfShoot = typeOfShoot;
        tempShootMechanic.shootingCannon = shootingCannon;
        tempShootMechanic.chargingSound = chargingSound;
        tempShootMechanic.chargingObject = chargingObject;
        tempShootMechanic.chargingTime = chargingTime;

        tempShootMechanic.bullet = bullet;
        tempShootMechanic.bulletSpeed = bulletSpeed;

        tempShootMechanic.bulletCount = bulletCount;
        tempShootMechanic.bulletGap = bulletGap;
        tempShootMechanic.bulletDuration = bulletDuration;
        tempShootMechanic.shootEffect = shootEffect;
        tempShootMechanic.attackSound = attackSound;
        // Start has read defaultScale from the bullet, when there is one.
        tempShootMechanic.defaultScale = defaultScale;
    }

    /// <summary>
    /// obtain item to change weapon
    /// </summary>
    /// <param name="weaponNumber"></param>
    public void switchAttack (int weaponNumber)
    {
        Debug.Log("switching weapon");
        // Weapon numbers are offset by 2, so 2 selects shootList[0] and 3 selects shootList[1].
        // Numbers outside the list change nothing.
        weaponNumber -= 2;
        if (weaponNumber < shootList.Length && weaponNumber >= 0)
        {
			//stop all attack
			enemyMan.stopAllAttack();


			shootCooldown = shootList[weaponNumber].shootCooldown;
			typeOfShoot = shootList[weaponNumber].typeOfShoot;
			shootingCannon = shootList[weaponNumber].shootingCannon;
			chargingSound = shootList[weaponNumber].chargingSound;
			chargingObject = shootList[weaponNumber].chargingObject;
			chargingTime = shootList[weaponNumber].chargingTime;
			
			bullet = shootList[weaponNumber].bullet;
			bulletSpeed = shootList[weaponNumber].bulletSpeed;
			
			bulletCount = shootList[weaponNumber].bulletCount;
			bulletGap = shootList[weaponNumber].bulletGap;
			bulletDuration = shootList[weaponNumber].bulletDuration;
			shootEffect = shootList[weaponNumber].shootEffect;
			attackSound = shootList[weaponNumber].attackSound;
            // Scale is read from the new bullet prefab, so bulletScaleMultiplier applies to that
            // weapon's own size.
            defaultScale = bullet.localScale;
        }
    }
    
    /// <summary>
    /// obtain item to change weapon to original weapon
    /// </summary>

    public void changeDefaultAttack(shootMechanic mechanic)
    {
        // Copies every setting back, including the saved defaultScale instead of re-reading it
        // from the bullet.
        shootCooldown = mechanic.shootCooldown;
        typeOfShoot = mechanic.typeOfShoot;
        shootingCannon = mechanic.shootingCannon;
        chargingSound = mechanic.chargingSound;
        chargingObject = mechanic.chargingObject;
        chargingTime = mechanic.chargingTime;

        bullet = mechanic.bullet;
        bulletSpeed = mechanic.bulletSpeed;

        bulletCount = mechanic.bulletCount;
        bulletGap = mechanic.bulletGap;
        bulletDuration = mechanic.bulletDuration;
        shootEffect = mechanic.shootEffect;
        attackSound = mechanic.attackSound;
        defaultScale = mechanic.defaultScale;
    }


    /// <summary>
    /// power up the shoot, doubling the shoot, make it faster
    /// </summary>
    public void powerUpAttack()
    {
        // Effects compound on each call. From the defaults, one call gives a charging time of 0.25
        // s, speed 1.2, gap 0.25 s and lifetime 3.6 s.
        chargingTime = chargingTime / 2;
        bulletSpeed = bulletSpeed * 1.2f;
        bulletGap = bulletGap / 2;
        bulletDuration = bulletDuration * 1.2f;
    }


    /// <summary>
    /// start shooting animation
    /// </summary>
    public void aiming()
    {
        // Cleared here because every fire loop in shootBullet counts up from it.
        bulletShot = 0;
        // useShoot stays false until waitingShootCooldown finishes.
        enemyMan.useShoot = false;
        GameManager.AudioPlay(chargingSound);

        if (enemyMan.autoAim)
        {
            // Turns only around the vertical axis, because it keeps its own y.
            transform.LookAt(new Vector3(enemyMan.target.position.x, transform.position.y, enemyMan.target.position.z));
        }

      
        //start shooting animation
        if(enemyAnim != null)
        {
            enemyAnim.SetTrigger("Charging");
        }
        
        enemyMan.isShooting =true;
        // The next timer uses EnemyAI's raw minTimer and maxTimer, not the range adjusted in
        // Start.
        enemyMan.Timer = UnityEngine.Random.Range(enemyMan.minTimer, enemyMan.maxTimer);
       
        if (chargingObject != null)
        {
            chargingObject.SetActive(true);
            if(chargingObject.GetComponent<ParticleSystem>() != null)
            {
            }
        }

        StartCoroutine("shootBullet");
    }



    public void moveStopShoot(bool isStop)
    {
        // Passing false restores the modifier to 1, which also lets EnemyMove resume facing and
        // Walking updates. Without an EnemyMove nothing happens.
        if(isStop && GetComponent<EnemyMove>() != null)
        {
            GetComponent<EnemyMove>().moveSpeedModifier = 0.0f;
        }
        else if (GetComponent<EnemyMove>() != null)
        {
            GetComponent<EnemyMove>().moveSpeedModifier = 1.0f;
        }
    }

	/// <summary>
	/// type of shooting bullets
	/// </summary>
	/// <returns></returns>
    IEnumerator shootBullet()
    {
        // The charging object and animation stay up for chargingTime before the volley.
        yield return new WaitForSeconds(chargingTime);

        if(chargingObject != null)
        {
            chargingObject.SetActive(false);
        }
        
     
        if(enemyAnim != null)
        {
            enemyAnim.SetTrigger("Shooting");
        }

        switch(typeOfShoot)
        {
            case shootType.straight:
           
                bulletDirection = transform.position + transform.forward * 2;
                // Each loop fires bulletCount shots bulletGap seconds apart, so a volley takes
                // about bulletCount times bulletGap seconds.
                while (bulletShot < bulletCount)
                {
                    spawnBullet(bulletDirection);
                    bulletShot++;
                    yield return new WaitForSeconds(bulletGap);
                        
                }
               
            break;
            case shootType.homing:
                while (bulletShot < bulletCount)
                {
                    // Homing re-faces the target before every shot.
                    transform.LookAt(new Vector3(enemyMan.target.position.x, transform.position.y, enemyMan.target.position.z));
                    bulletDirection = enemyMan.target.position - transform.position;
                    spawnBullet(bulletDirection);
                    bulletShot++;
                    yield return new WaitForSeconds(bulletGap);

                }

                break;
            case shootType.sweep :
            
                // The sweep aims at world points offset along x from the target's position.
                bulletDirection = enemyMan.target.position;
                transform.LookAt(new Vector3(enemyMan.target.position.x, transform.position.y, enemyMan.target.position.z));
                while (bulletShot < bulletCount)
                {
                    // bulletShot is a float but bulletCount / 2 is integer division, so with
                    // bulletCount 5 the divisor is 2 and the offset runs 5, 2.5, 0, -2.5, -5; a
                    // single bullet goes straight at the target.
                    spawnBullet(bulletDirection + Vector3.right * 5 * (bulletCount > 1 ? 1 - bulletShot / (bulletCount / 2) : 0)  );
                    bulletShot++;
                    yield return new WaitForSeconds(bulletGap);

                }
                break;
            case shootType.spread:
                bulletDirection = enemyMan.target.position - transform.position;
                transform.LookAt(new Vector3(enemyMan.target.position.x, transform.position.y, enemyMan.target.position.z));
                while (bulletShot < bulletCount)
                {
                    // Each bullet aims at the target, turned by at most 15 degrees either way.
                    spawnBullet(transform.position + Quaternion.Euler(0, UnityEngine.Random.Range(-15f, 15f), 0) * bulletDirection);
                    bulletShot++;
                    yield return new WaitForSeconds(bulletGap);

                }
            break;

            case shootType.upward:

                transform.LookAt(new Vector3(enemyMan.target.position.x, transform.position.y, enemyMan.target.position.z));
                while (bulletShot < bulletCount)
                {
                    // Aims at a point 5 units above and 1 ahead, giving a steep upward shot.
                    bulletDirection = (transform.position + transform.up * 5) + transform.forward;
                    spawnBullet(bulletDirection );
                    bulletShot++;
                    yield return new WaitForSeconds(bulletGap);
                }
                break;

            case shootType.spinning:
                        // One random angle is reused for every shot. With 30 degrees and 4
                        // bullets, the enemy turns to 30, 60, 90 and 120 degrees from where it
                        // started.
                        rotateAmount = UnityEngine.Random.Range(15f, 60f);
                        while (bulletShot < bulletCount)
                        {
                            transform.Rotate(Vector3.up * rotateAmount);
                            bulletDirection = Vector3.Normalize(transform.forward);
                            spawnBullet(bulletDirection);
                            bulletShot++;
                            yield return new WaitForSeconds(bulletGap);
    
                         }
                        // After spinning, the enemy faces the target again.
                        transform.LookAt(new Vector3(enemyMan.target.position.x, transform.position.y, enemyMan.target.position.z));

                        break;
           
            case shootType.shotgun:

                bulletDirection = enemyMan.target.position - transform.position;
                transform.LookAt(new Vector3(enemyMan.target.position.x, transform.position.y, enemyMan.target.position.z));
                float maxRange = UnityEngine.Random.Range(3f, 9f);
                while (bulletShot < bulletCount)
                {
                    // Same integer division as sweep, and maxRange above never feeds into the
                    // offset.
                    spawnBullet(bulletDirection + Vector3.right * 5 * (bulletCount > 1 ? 1 - bulletShot / (bulletCount / 2) : 0));
                    bulletShot++;
                    yield return new WaitForSeconds(bulletGap);

                }
                break;

            case shootType.randomSpin:
			
                // Works like spinning, but the step can be anywhere from -360 to 360 degrees.
                rotateAmount = UnityEngine.Random.Range(-360f, 360f);
                while (bulletShot < bulletCount)
                {
                    transform.Rotate(Vector3.up * rotateAmount);
                    bulletDirection = Vector3.Normalize(transform.forward);
                    spawnBullet(bulletDirection);
                    bulletShot++;
                    yield return new WaitForSeconds(bulletGap);

                }
                transform.LookAt(new Vector3(enemyMan.target.position.x, transform.position.y, enemyMan.target.position.z));

                break;
        }
        // Movement resumes here only for enemies that do not shoot while moving.
        if (!enemyMan.isShootWhenMove)
        {
                moveStopShoot(false);
            }
        // The cooldown starts once the whole volley has been fired.
        StartCoroutine("waitingShootCooldown");
    }

    public void resetShooter()
    {
        // oriRotation was saved in Start, so this undoes the turns made by aiming and spinning
        // shots.
        transform.rotation = oriRotation;
        if(usingOneShot)
        {
            changeDefaultAttack(tempShootMechanic);
            usingOneShot= false;
        }
    }

    IEnumerator waitingShootCooldown()
    {
        // With shootCooldown 1 and a range of 0.5 to 1.5, the next shot becomes possible 1.5 to
        // 2.5 seconds later.
        yield return new WaitForSeconds(shootCooldown + UnityEngine.Random.Range(minRandomTimer, maxRandomTimer));
        enemyMan.useShoot = true;
        resetShooter();

    }



    /// <summary>
    /// Spawn Bullet
    /// </summary>
    /// <param name="direction"></param>
    private void spawnBullet(Vector3 direction)
    {
        // Without cannons, one bullet leaves the enemy's body. With cannons, every call fires one
        // bullet per cannon, so bulletCount 3 with two cannons gives six bullets.
        if (shootingCannon.Length == 0)
        {
            bulletFired = PoolManager.Pools["GameSingleton"].Spawn(bullet);

            if (typeOfShoot == shootType.homing)
            {
                // Homing bullets start one unit ahead and one unit up, pointing at the target's
                // current position.
                bulletFired.position = transform.position + transform.forward + transform.up;
                bulletFired.transform.LookAt(enemyMan.target.position);

            }
            else if (typeOfShoot == shootType.upward || typeOfShoot == shootType.sweep || typeOfShoot == shootType.spread)
            {
                bulletFired.position = transform.position + transform.forward;
                // Only upward, sweep and spread shots point at the passed point; other types fire
                // along the enemy's facing.
                bulletFired.transform.LookAt(direction);
            }
            else
            {
                bulletFired.position = transform.position + transform.forward;
                // Level shots start at height 1 and aim at a point 2 units ahead at the same
                // height.
                bulletFired.position = new Vector3(transform.position.x, 1.0f, transform.position.z);
                bulletFired.transform.LookAt(new Vector3((transform.position + transform.forward * 2).x, 1.0f, (transform.position + transform.forward * 2).z));
            }

            bulletFired.GetComponent<Rigidbody>().velocity = bulletFired.transform.forward * bulletSpeed;
            GameManager.AudioPlay(attackSound);

            // The pool is asked to despawn the bullet after bulletDuration seconds.
            PoolManager.Pools["GameSingleton"].Despawn(bulletFired, bulletDuration);
            // Scale is set from defaultScale on every spawn, so a reused pooled bullet does not
            // keep an earlier scale.
            bulletFired.localScale = defaultScale * bulletScaleMultiplier;
            // bulletFiringLogic receives this enemy's transform.
            bulletFired.GetComponent<EnemyBullet>().bulletFiringLogic(transform);

        }

        else
        {
            for(int a = 0; a < shootingCannon.Length;a++)
            {

                bulletFired = PoolManager.Pools["GameSingleton"].Spawn(bullet);

                // Each cannon's own position is the start point, and the level case below uses the
                // cannon's forward instead of the enemy's.
                bulletFired.position = shootingCannon[a].position;

                if (typeOfShoot == shootType.homing)
                {
                    bulletFired.transform.LookAt(enemyMan.target.position);

                }
                else if (typeOfShoot == shootType.upward || typeOfShoot == shootType.sweep || typeOfShoot == shootType.spread)
                {
                    bulletFired.transform.LookAt(direction);
                }
                else
                {
					
                    bulletFired.position = shootingCannon[a].position + shootingCannon[a].forward;
                    bulletFired.position = new Vector3(shootingCannon[a].position.x, 1.0f, shootingCannon[a].position.z);
                    bulletFired.transform.LookAt(new Vector3((shootingCannon[a].position + shootingCannon[a].forward * 2).x, 1.0f, (shootingCannon[a].position + shootingCannon[a].forward * 2).z));
                }

                bulletFired.GetComponent<Rigidbody>().velocity = bulletFired.transform.forward * bulletSpeed;
                GameManager.AudioPlay(attackSound);

                PoolManager.Pools["GameSingleton"].Despawn(bulletFired, bulletDuration);
                //stretch the bullet to shoot further in distance

                bulletFired.localScale = defaultScale * bulletScaleMultiplier;
                bulletFired.GetComponent<EnemyBullet>().bulletFiringLogic(transform);
            }
        
        }
    }
}
