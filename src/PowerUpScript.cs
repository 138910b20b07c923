/*
 * Handles a pooled pickup. bonusStart throws it with a random velocity, Update pulls it along
 * −forward, and touching a "GameController"-tagged collider applies the effect chosen by
 * effectNumber before the pickup despawns. Each effect calls into GameManager subsystems, and most
 * show a text and unlock an achievement through intergrate, which Start fetches. specialEffect
 * spawns a pooled particle on the affected object and plays a sound.
 */
using UnityEngine;
using System;

public class PowerUpScript : MonoBehaviour
{
    GooglePlayIntegration intergrate;
    public float dropSpeed;

    /// <summary>
    /// Read as a powerupType, so valid values are 1 to 11; 0 or any other value reaches the default
    /// case and does nothing.
    /// </summary>
    public int effectNumber;
    public enum powerupType
    {
        Addlife = 1,
        Addpower = 2,
        Addscore = 3,
        Addtime = 4,
        Bomb = 5,
        Fastspeed = 6,
        FreezeEnemy = 7,
        Shield = 8,
        Speeddown = 9,
        Stun = 10,
        Threeball = 11
    }
    public ParticleSystem explosion;
    public AudioClip explodedSound;
    public float explosionDuration;

    GameObject[] ballsInScene;
    // Use this for initialization
    void Start()
    {
        intergrate = BBBSingleton.instance.GetComponent<GooglePlayIntegration>();
    }

    public void bonusStart()
    {
        // Random.Range with int arguments excludes the maximum, so the forward speed is a whole
        // number from 1 to 9 and the sideways speed a whole number from −10 to 9.
        transform.GetComponent<Rigidbody>().velocity = transform.forward * UnityEngine.Random.Range(1, 10) + transform.right * UnityEngine.Random.Range(-10, 10);
    }

    // Update is called once per frame
    void Update()
    {
        // The test reads world z velocity while the pull acts along transform.forward. With
        // forward along +z and dropSpeed 5, the pickup slows at 5 units/s² until its z velocity
        // reaches −5.
        if (GetComponent<Rigidbody>().velocity.z > -dropSpeed)
        {
            transform.GetComponent<Rigidbody>().velocity -= transform.forward * dropSpeed * Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.CompareTag("GameController"))
        {
            // The effect is applied before the despawn, while this transform's position is still
            // valid for the score case.
            doEffect(other.transform, effectNumber);
            PathologicalGames.PoolManager.Pools["GameSingleton"].Despawn(this.transform);            
        }
    }
    void doEffect(Transform ball, int number)
    {
        // The switch reads the field effectNumber.
        powerupType effect = (powerupType)(effectNumber);
        switch (effect)
        {
            case powerupType.Addlife:                           
                GameManager.ZplayMan.healthMan.restoreHealth();                
                GameManager.ZobjectMan.adjustLifeCounter(1);
                GameManager.ZguiMan.showPowerText("Health restored!");                  
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Powerups);
                specialEffect(GameManager.ZplayMan.transform);
                break;
            case powerupType.Addpower:
                GameManager.ZplayMan.powerMan.addPower(60);
                GameManager.ZguiMan.showPowerText("FULL POWER!!");
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Powerups);
                specialEffect(GameManager.ZplayMan.transform);
                break;
            case powerupType.Addscore:                
                Vector2 screenPosition = GameManager.ZsceneMan.mainCamera.WorldToScreenPoint(transform.position);
                // Gives the offset from the screen centre. On a 1280×720 screen a point at
                // (800,300) becomes (160,−60,0); Screen.width/2 uses integer division.
                Vector3 relativePosition = new Vector3((screenPosition.x - (Screen.width / 2)), (screenPosition.y - (Screen.height / 2)), 0);                       
                GameManager.ZsceneMan.comboCount += 1;
                // The combo is incremented first, so the first coin shows 6 and the next 7.
                GameManager.ZguiMan.showScore(GameManager.ZsceneMan.comboCount + 5,relativePosition);           
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.CoinsCollected);
                specialEffect(GameManager.ZplayMan.transform);
                break;
            case powerupType.Addtime:
                GameManager.ZguiMan.showPowerText("+20 seconds");
                TimeCounter.adjustTime(20);
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Powerups);
                specialEffect(GameManager.ZplayMan.transform);
                break;
            case powerupType.Bomb:
                GameManager.ZplayMan.healthMan.takeDamage();
                GameManager.ZguiMan.showPowerText("KABOOM!!");
                GameManager.ZplayMan.stunPlayer(0.5f);
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Powerups);
                specialEffect(GameManager.ZplayMan.transform);
                break;
            case powerupType.Fastspeed:
                GameManager.ZguiMan.showPowerText("Speed UP!!");
                // ballsInScene is shared scratch storage that each case refills by tag; every ball
                // found is sped up 2× and gets its own effect.
                ballsInScene = GameObject.FindGameObjectsWithTag("Ball");
                for (int b = 0; b < ballsInScene.Length; b++)
                {                   
                    ballsInScene[b].GetComponent<Ballscript>().adjustBallSpeed(2f);
                    specialEffect(ballsInScene[b].transform);
                }
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Powerups);
                break;
            case powerupType.FreezeEnemy:
                GameManager.ZguiMan.showPowerText("Enemy Frozen!");
                ballsInScene = GameObject.FindGameObjectsWithTag("Enemy");
                for (int e = 0; e < ballsInScene.Length; e++)
                {
                    // Adds 10 to the Timer of each object tagged "Enemy", so repeated pickups
                    // stack.
                    ballsInScene[e].transform.GetComponent<EnemyAI>().Timer += 10f;
                    specialEffect(ballsInScene[e].transform);
                }
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Powerups);
                break;
            case powerupType.Shield:
                GameManager.ZguiMan.showPowerText("Shield");
                // Assigns rather than adds, so a second shield resets the value to 10.
                GameManager.ZplayMan.healthMan.currentInvincible = 10;                
                // The offset overload raises the effect half a unit along this pickup's up vector.
                specialEffect(GameManager.ZplayMan.transform, transform.up * 0.5f);
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Powerups);
                break;
            case powerupType.Speeddown:
                GameManager.ZguiMan.showPowerText("Speed Down..");
                ballsInScene = GameObject.FindGameObjectsWithTag("Ball");
                for (int b = 0; b < ballsInScene.Length; b++)
                {                    
                    // Halves the speed of each ball.
                    ballsInScene[b].GetComponent<Ballscript>().adjustBallSpeed(0.5f);
                    specialEffect(ballsInScene[b].transform);
                }
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Powerups);
                break;
            case powerupType.Stun:
                GameManager.ZguiMan.showPowerText("STUNNED!");
                GameManager.ZplayMan.stunPlayer(3);
                specialEffect(GameManager.ZplayMan.transform);
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Powerups);
                break;
            case powerupType.Threeball:
                GameManager.ZguiMan.showPowerText("Triple shot!");
                GameManager.ZplayMan.shootCont.tripleBall();
                specialEffect(GameManager.ZplayMan.transform);
                intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Powerups);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Spawns the pooled particle as a child of target so that it follows it. It is despawned after
    /// explosionDuration, or after 2 s when that value is zero or negative.
    /// </summary>
    void specialEffect (Transform target){
        ParticleSystem particle = PathologicalGames.PoolManager.Pools["GameSingleton"].Spawn(explosion, target.position, target.rotation, target);
        particle.Play();
        GameManager.AudioPlay(explodedSound);        
        if (explosionDuration > 0)
        {
            PathologicalGames.PoolManager.Pools["GameSingleton"].Despawn(particle.transform, explosionDuration);
        }
        else {
            PathologicalGames.PoolManager.Pools["GameSingleton"].Despawn(particle.transform, 2f);
        }
    }

    /// <summary>
    /// Identical to the overload above, except that the spawn point is shifted by offset.
    /// </summary>
    void specialEffect(Transform target,Vector3 offset)
    {
        ParticleSystem particle = PathologicalGames.PoolManager.Pools["GameSingleton"].Spawn(explosion, target.position + offset, target.rotation, target);
        particle.Play();
        GameManager.AudioPlay(explodedSound);        
        if (explosionDuration > 0)
        {
            PathologicalGames.PoolManager.Pools["GameSingleton"].Despawn(particle.transform, explosionDuration);
        }
        else
        {
            PathologicalGames.PoolManager.Pools["GameSingleton"].Despawn(particle.transform, 2f);
        }
    }
}
