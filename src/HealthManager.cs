/*
 * Tracks hit points for a unit and decides what happens when it is hurt or killed, with the
 * behaviour chosen by typeOfUnit. init runs on enable and again whenever SceneManager raises
 * onFinished, and it restores life from the value captured the first time it ran. takeDamage
 * lowers life, updates the shared slider and the floating slider, and calls die once life reaches
 * zero. die plays the death effects, reports the kill to the objective counter and to
 * achievements, and returns enemies and blockers to the "LevelDesign" pool. OnDespawned then
 * removes the unit from LevelManager's lists.
 */
using UnityEngine;
using PathologicalGames;
using SmartLocalization;


public class HealthManager : MonoBehaviour {
    /// <summary>
    /// Looked up on each enable from the BBBSingleton object; die uses it to report achievements.
    /// </summary>
    private GooglePlayIntegration intergrate;
    public enum UnitType {
        Player,
        Enemy,
        Blocker,
        Boss,
        Disruptor,
        Scenery
    }
	
    /// <summary>
    /// When set, every hit the unit survives broadcasts enrageLogic, independent of the Boss-only
    /// multiple-of-five rule in takeDamage.
    /// </summary>
    public bool useEnrage = false;
	public bool ignoreCounting = false;
    public bool useHealthBar = false;
    public GameObject healthBar;
    public UISlider healthBarValue;
    /// <summary>
    /// Seconds of hit immunity remaining. takeDamage sets it to invincibleTimer and Update counts
    /// it down, so a hit lands only once it is zero or below.
    /// </summary>
    public float currentInvincible = 0.0f;
	public UnitType typeOfUnit = UnitType.Player;
	public UISlider lifebar;
	public float invincibleTimer = 0.1f;
    public int lifeLeft = 10;
	/// <summary>
	/// Divisor for the slider fraction in takeDamage; init sets it from tempHp for blockers, bosses
	/// and boss enemies.
	/// </summary>
	public float maxLife;
	public AudioClip injuredSound;
    public ParticleSystem injuredEffect;
	public AudioClip deathSound;
    public ParticleSystem deathEffect;
    public bool explodingDeath = false;

	private EnemyAI enemyMan;
	private BlockerScript blockerMan;

	/// <summary>
	/// Starting life captured from lifeLeft on the first init and reused on later runs. Example:
	/// lifeLeft 10 at the first init gives tempHp 10; after damage brings a blocker to 3, the next
	/// init puts it back to 10.
	/// </summary>
	private int tempHp;

	private float lifepercentage;
    
    public bool isShield = false;
	public AudioClip shieldSound;

    private void OnEnable() {
        intergrate = BBBSingleton.instance.GetComponent<GooglePlayIntegration>();

        // Subscribing here and unsubscribing in OnDisable keeps a disabled or pooled unit from
        // being re-initialised by scene events.
        SceneManager.onFinished += init;
        init();
    }

    private void OnDisable() {
        SceneManager.onFinished -= init;
    }

	public void init() {
		// Zero means no starting value has been captured yet.
		if (tempHp == 0) {
			tempHp = lifeLeft;
		}

		if (typeOfUnit == UnitType.Player) {
			// The player uses the shared GUI life bar instead of one of its own.
			if (GameManager.ZguiMan != null) {
				lifebar = GameManager.ZguiMan.lifebar;
			}
		} else if (typeOfUnit == UnitType.Enemy) {
			enemyMan = transform.GetComponent<EnemyAI>();
			// Only enemies flagged as bosses get their life reset and the life bar shown; ordinary
			// enemies keep lifeLeft as it stands.
			if (enemyMan.isBoss) {
				
				maxLife = tempHp;
				lifeLeft = (int) maxLife;
				if (lifebar != null) {
					lifebar.gameObject.SetActive(true);
				}
			}
			
		} else if (typeOfUnit == UnitType.Blocker) {
			maxLife = tempHp;
			lifeLeft = (int) maxLife;
			blockerMan = transform.GetComponent<BlockerScript>();
		} else if (typeOfUnit == UnitType.Boss) {
			enemyMan = transform.GetComponent<EnemyAI>();
			maxLife = tempHp;
			lifeLeft = (int) maxLife;
			if (lifebar != null) {
				lifebar.gameObject.SetActive(true);
			}
            
            if (useHealthBar && healthBar != null && healthBarValue == null) {
                // One floating health bar per Boss with useHealthBar set; it goes with the boss
                // at its death.
                GameObject obj = (GameObject) Instantiate(healthBar);
                healthBarValue = obj.GetComponent<UISlider>();
                obj.GetComponent<UIFollowTarget>().target = transform;
                obj.GetComponent<UIFollowTarget>().gameCamera = GameManager.ZsceneMan.GetComponentInChildren<Camera>();
                obj.GetComponent<UIFollowTarget>().uiCamera = GameManager.ZguiMan.GetComponentInChildren<Camera>();
            }
        }
        // Clears any leftover immunity so the first hit after init counts.
        currentInvincible = 0;
    }

    private void Update() {
        if (currentInvincible >= 0) {
			currentInvincible -= Time.deltaTime;
            
		}
	}

    public void restoreHealth() {
        lifeLeft = 10;
        // Gives a fraction of 1 here, since life is set to 10 out of 10.
        float lifepercentage = lifeLeft / 10f;
        if (lifebar != null) {
            lifebar.value = lifepercentage;
        }
    }

	public void die() {
		// Lets components on this object and its children react before the effects and pooling
		// happen; no error if none of them listen.
		BroadcastMessage("isDying", SendMessageOptions.DontRequireReceiver);
        GameManager.AudioPlay(deathSound);

        if (deathEffect != null) {
            ParticleSystem boom = Instantiate(deathEffect,transform.position,Quaternion.identity) as ParticleSystem;
            boom.Play();
        }

        switch (typeOfUnit) {
            case UnitType.Boss:
                lifebar.gameObject.SetActive(false);
                if (healthBarValue != null) {
                    Destroy(healthBarValue.gameObject);
                }

			    // Bosses are not despawned in this branch; only the objective count is checked.
			    GameManager.ZsceneMan.objectMan.checkEnemyCount();
                break;
            case UnitType.Enemy:
                if (explodingDeath) {
                    // Exploding enemies lose their rigidbody constraints and their collider, so
                    // the push of 500 sends them tumbling, with a random spin of up to 7 rad/s on
                    // each axis.
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    GetComponent<Collider>().enabled = false;
                    GetComponent<Rigidbody>().AddExplosionForce(500f, transform.position, 5f, 0.2f);
                    GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-7f, 7f), Random.Range(-7f, 7f), Random.Range(-7f, 7f));
                } else {
                    if (GetComponentInChildren<Animator>() != null) {
                        GetComponentInChildren<Animator>().SetTrigger("Dead");
                    }    
                }
                displayScore();
                if (!ignoreCounting) {
                    GameManager.ZsceneMan.objectMan.checkEnemyCount();
                }
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.EnemiesDefeated);
                // The one-second delay leaves the death animation or explosion playing before the
                // enemy goes back to the pool.
                PoolManager.Pools["LevelDesign"].Despawn(transform, 1f);
                enemyMan.isDead = true;
                break;
            case UnitType.Blocker:
                // Runs the blocker's own drop check, then returns it to the pool at once.
                blockerMan.checkDrop();
                displayScore();
                
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.BoxesDestroyed);
                PoolManager.Pools["LevelDesign"].Despawn(transform);
                break;
        }
	}
    
    /// <summary>
    /// Kills an enemy in mid-air by scoring it and launching it with ten times the force die uses,
    /// then despawns it after one second. It does not call die, so no isDying broadcast,
    /// achievement or enemy-count check is sent.
    /// </summary>
    public void explodeInAir() {
        displayScore();
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

        if (deathEffect != null) {
            ParticleSystem boom2 = Instantiate(deathEffect, transform.position, Quaternion.identity) as ParticleSystem;
            boom2.Play();
            GameManager.AudioPlay(deathSound);
        }
        
        GetComponent<Collider>().enabled = false;
        GetComponent<Rigidbody>().AddExplosionForce(5000f, transform.position, 5f, 0.2f);
        GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-7f, 7f), Random.Range(-7f, 7f), Random.Range(-7f, 7f));
        PoolManager.Pools["LevelDesign"].Despawn(transform, 1f);
    }

    public void displayScore() {
        displayScore(1);
    }
    
    
    public void displayScore(int comboCount) {
        // Projects the unit to screen pixels, moves the origin to the screen centre and divides by
        // Screen.height / 720 to get units for a 720-pixel-high UI. Example: on a 1920×1440
        // screen, a point at (1200, 900) becomes (240, 180) and then (120, 90).
        Vector2 calcPosition = GameManager.ZsceneMan.mainCamera.WorldToScreenPoint(transform.position);
        float uiRatio = (float) Screen.height / 720;
        Vector3 finalPosition = new Vector3(calcPosition.x - Screen.width / 2, calcPosition.y - Screen.height / 2, 0);

        // The combo count lives on the scene manager, so each scored kill adds to the running
        // total that showScore displays.
        GameManager.ZsceneMan.comboCount += comboCount;
        Debug.Log(finalPosition + "_" + Screen.width + "_" + Screen.height);
        GameManager.ZguiMan.showScore(GameManager.ZsceneMan.comboCount, finalPosition / uiRatio);
    }
    
    public void criticalDamage() {
        
    }
    
    /// <summary>
    /// PoolManager calls this when the object is despawned. It keeps LevelManager's lists and the
    /// enemies-left count in step with the pool, and it skips enemies with ignoreCounting, as die
    /// does.
    /// </summary>
    private void OnDespawned() {
        if (typeOfUnit == UnitType.Enemy && !ignoreCounting) {
            GameManager.ZlevelMan.enemyList.Remove(transform);
            GameManager.ZobjectMan.enemyLeft--;
        } else if (typeOfUnit == UnitType.Blocker) {
            GameManager.ZlevelMan.blockList.Remove(transform);
        }
    }

    public void takeDamage() {
        takeDamage(1);     
    }
    
    /// <summary>
    /// Plays only the shield sound; life and immunity are left untouched.
    /// </summary>
    public void deflectedDamage() {
        if (shieldSound != null) {
            GameManager.AudioPlay(shieldSound);
        }
    }
    
	public void takeDamage(int damageCount) {
        
		// Hits are ignored during immunity and once life has reached zero, so a unit cannot reach
		// die twice through this path.
		if (currentInvincible <= 0 && lifeLeft > 0) {
			BroadcastMessage("damageTaken", SendMessageOptions.DontRequireReceiver);
			GameManager.ZsceneMan.GetComponent<AudioSource>().PlayOneShot(injuredSound);

			lifeLeft -= damageCount;
			// Float division because maxLife is a float: 7 of 10 gives 0.7.
			lifepercentage = lifeLeft / maxLife;
			if (lifebar != null) {
				lifebar.value = lifepercentage;	
			}
			if (healthBarValue != null) {
				healthBarValue.value = lifepercentage;
			}
			if (lifeLeft <= 0) {
				die();
			}


            // Immunity starts after die has already run, so it only affects later calls.
            currentInvincible = invincibleTimer;


			// A boss enrages each time its life lands on a multiple of five while it is still
			// alive. With damage 1, going from 11 to 10 triggers it; a hit of 3 that takes 12 to 9
			// skips it.
			if (typeOfUnit == UnitType.Boss && lifeLeft % 5 == 0 && enemyMan.isBoss && lifeLeft > 0) {
				BroadcastMessage("enrageLogic", SendMessageOptions.DontRequireReceiver);
			}
            
            // With useEnrage set, this broadcast can follow the Boss broadcast above during the
            // same hit.
            if (useEnrage && lifeLeft > 0) {
                BroadcastMessage("enrageLogic", SendMessageOptions.DontRequireReceiver);    
            }
		}
	}
}
