/*
 * Drives an enemy's movement attacks using its EnemyAI and Rigidbody components. startMoving reads
 * typeOfMove and launches one coroutine, which takes the target's position at that moment and does
 * not follow it afterwards. Except for burstRandomLogic, which sets a physics velocity, the
 * coroutines step transform.position by hand every frame, scaled by moveSpeedModifier; EnemyShoot
 * sets that modifier to 0 or 1 to pause or resume movement. Most of them finish by calling back
 * into EnemyAI (resetMove, respawnEnemy) or HealthManager. Collisions with objects tagged
 * GameController are switched off on contact, and switched back on for GameManager.ZplayMan when a
 * spinning, jumping or charging attack ends or when OnDespawned runs.
 */
using UnityEngine;
using System.Collections;

public class EnemyMove : MonoBehaviour {

    /// <summary>
    /// Variables
    /// </summary>
    public EnemyMove.moveType typeOfMove;
    public bool chasePlayer;
    /// <summary>
    /// Multiplies every per-frame step. The loops update facing and animation only while it is
    /// exactly 1, so a value of 0 freezes both position and facing.
    /// </summary>
    public float moveSpeedModifier = 1;
    public AudioClip chargingSound;
    public float patrolSpeed;
   
    /// <summary>
    /// Visited in order with wrap-around. When the array is empty, patrolling heads straight for
    /// the target instead.
    /// </summary>
    public Vector3[] patrolPost;
    public float patrolWaitTime;

    /// <summary>
    /// Patrolling Variables
    /// </summary>
    private bool isWaiting;

    private int lastTarget;
    private int nextTarget;
    private float distanceMoved;
    private float moveCounter;
    public bool tempPatrol;
    private Vector3 location;
    /// <summary>
    /// Spawn position taken in Start. The jump attack teleports the enemy back here when it ends.
    /// </summary>
    private Vector3 oriPost;

    private bool isForward;
    private bool isBackward;

    private Vector3 temp;
    private Vector3 currentPost;
    /// <summary>
    /// Advanced before it is used in patrolLogic. Starting from 0, the first post visited is index
    /// 1, so with three posts the order is 1, 2, 0, 1.
    /// </summary>
    private int currentPatrol;

    /// <summary>
    /// Copied from EnemyAI.isShootWhenMove in Start. While it is true, the movement loops leave the
    /// facing alone and skip the Walking trigger.
    /// </summary>
    private bool lookAtTarget = true;

    private RigidbodyConstraints oriConstraint;

    public enum patrolType
    {
        restart = 0,
        pingpong = 1,
        random  = 2
    };

    public enum moveType
    {
        charging = 1,
        runBackward = 2,
        jumping = 3,
        patrolling = 4,
        spinning = 5,
        burstRandom = 6
    };
	// Use this for initialization
	void Start () {
 
        nextTarget = 0;
        oriPost = transform.position;

        lookAtTarget = GetComponent<EnemyAI>().isShootWhenMove;
        oriConstraint = GetComponent<Rigidbody>().constraints;
	}

    public void startMoving()
    {
        GetComponent<EnemyAI>().isMoving = true;

        // Each case starts its coroutine by name, so it can also be stopped by that name.
        // runBackward sets isMoving but starts nothing.
        switch(typeOfMove)
        {
            case moveType.charging:
                StartCoroutine("chargingForward", GetComponent<EnemyAI>().target.position);
                break;
            case moveType.jumping:
                StartCoroutine("startJumping", GetComponent<EnemyAI>().target.position);
                break;
            case moveType.patrolling:
                patrolLogic();
                break;
            case moveType.runBackward:

                break;
            case moveType.spinning:
                // The spin aims at a point 2 units toward negative world z from where the target
                // stands now.
                StartCoroutine("spinningForward", GetComponent<EnemyAI>().target.position - Vector3.forward * 2);
                break;
            case moveType.burstRandom:
                StartCoroutine("burstRandomLogic");
                break;
        }
    }

    private void patrolLogic()
    {
        //when there is no post, move to the player directly
        if (patrolPost.Length == 0)
        {
            location = GetComponent<EnemyAI>().target.position;
        }
        else
        {
            currentPatrol++;
            if (currentPatrol >= patrolPost.Length)
            {
                currentPatrol = 0;
            }
            location = patrolPost[currentPatrol];
        }

        StartCoroutine("movementLogic", location);
    }

    private IEnumerator burstRandomLogic()
    {
        // One random angle is applied every 0.2 seconds. Over 3 seconds the enemy turns by that
        // amount about fifteen times, then runs in whichever direction it ends up facing.
        float randomRotate = Random.Range(0.0f, 360.0f);
        float timer = 0.0f;

        //rotate around of 3 seconds
        while (timer < 3.0f)
        {
            transform.Rotate(0.0f, randomRotate, 0.0f);
            timer += 0.2f;
            yield return new WaitForSeconds(0.2f);
        }

        //Run forward
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        // This move relies on physics velocity rather than stepping the transform, with rotation
        // frozen so the run keeps a straight heading.
        GetComponent<Rigidbody>().velocity = transform.forward * patrolSpeed;


        if (GetComponent<EnemyAI>().controller != null)
        {
            GetComponent<EnemyAI>().controller.SetFloat("Speed", patrolSpeed);
        }
    }

    

    private IEnumerator movementLogic(Vector3 destination)
    {
        
        // The destination's height is zeroed and the enemy's own position is flattened, so all
        // measuring happens on the ground plane.
        destination.y = 0;
        currentPost = transform.position - transform.up* transform.position.y;
        Vector3 direction = destination - currentPost;
        // Normalised and then scaled, so the enemy moves patrolSpeed units per second whatever the
        // distance.
        direction = Vector3.Normalize(direction) * patrolSpeed;
       
        Vector3 distance = destination - currentPost;
        float directionTimer = 0;

        //if the distance is still far, keeping moving or if the direciton timer is above 1.0 seconds
        while (Vector3.SqrMagnitude(distance) > 1.0f  )
        {
            //reorient
            if (directionTimer > 1.0f)
            {
                // Re-aims once a second at the fixed destination, so the heading is corrected if
                // the enemy has been pushed off its line.
                direction = destination - currentPost;
                direction = Vector3.Normalize(direction) * patrolSpeed;
                directionTimer = 0;
            }

            if (moveSpeedModifier == 1.0f)
            {
                if (!lookAtTarget)
                {
                    transform.LookAt(transform.position + direction);
                    if (GetComponent<EnemyAI>().controller != null)
                    {
                        GetComponent<EnemyAI>().controller.SetTrigger("Walking");
                    }
                }
            }

            //move while changing variable
            currentPost = transform.position;
            currentPost.y = 0;
            
            // distance is measured before this frame's step, so the loop ends one frame after the
            // enemy comes within 1 unit (squared distance 1).
            distance = destination - currentPost;
            transform.position = transform.position + (direction * Time.deltaTime * moveSpeedModifier);

            directionTimer += Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }


        // Hands control back to EnemyAI once the enemy is within 1 unit of the post.
        GetComponent<EnemyAI>().resetMove();
    }

    //move object over the gameobject
    void OnCollisionEnter(Collision other)
    {
        if(other.transform.CompareTag("GameController"))
        {
            // Turns off collision between this enemy and the tagged object, whether it is met as a
            // solid or as a trigger.
            ignoreTemporary(other.transform, true);
        }
        
    }

    void OnTriggerEnter (Collider other)
    {
        if(other.transform.CompareTag("GameController"))
        {
            ignoreTemporary(other.transform, true);
        }
    }

    private void ignoreTemporary(Transform other, bool ignoreIt)
    {
        // Does nothing when this enemy has no Collider.
        if (GetComponent<Collider>() != null)
        {
            Physics.IgnoreCollision(GetComponent<Collider>(), other.transform.GetComponent<Collider>(), ignoreIt);
        }
    }
   


   

    

    void OnDespawned()
    {
        // Re-enables collision with GameManager.ZplayMan's collider, so a reused instance starts
        // with normal contacts.
        ignoreTemporary(GameManager.ZplayMan.transform, false);
    }

    


    /// <summary>
    /// Spins towards the enemy
    /// </summary>
    IEnumerator spinningForward(Vector3 targetPost)
    {
        currentPost = transform.position;
        
        //match height
        if (!chasePlayer)
        {
            // Without chasePlayer, the target's x is replaced by the enemy's own, so the spin
            // travels only along y and z.
            targetPost.x = currentPost.x;
        }

        // Not normalised, so the whole offset is covered per second at modifier 1. The trip
        // therefore takes about one second whatever the distance: a target 10 units away is
        // approached at 10 units per second.
        Vector3 direction = targetPost - currentPost;
        Vector3 distance = direction;
        while (Vector3.SqrMagnitude(distance) > 1.0f)
        {
            if (moveSpeedModifier == 1.0f)
            {
                if (!lookAtTarget)
                {
                    if (GetComponent<EnemyAI>().controller != null)
                    {
                        GetComponent<EnemyAI>().controller.SetTrigger("Walking");
                    }
                }
            }

            currentPost = transform.position;
            currentPost.y = 0;
            distance =  targetPost - currentPost ;
            transform.position = transform.position + direction * Time.deltaTime * moveSpeedModifier;
            // 1440 degrees per second is four full turns a second.
            transform.Rotate(transform.up, 1440 * Time.deltaTime);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        
        
        // With ignoreCounting false, the enemy is respawned through EnemyAI; otherwise
        // HealthManager.die is called.
        if (GetComponent<HealthManager>().ignoreCounting == false)
        {
            GetComponent<EnemyAI>().respawnEnemy();
        }
        else
        {
            GetComponent<HealthManager>().die();
        }

        ignoreTemporary(GameManager.ZplayMan.transform, false);
    }

    /// <summary>
    /// Jumping towards enemy
    /// </summary>
    IEnumerator startJumping(Vector3 targetPost)
    {
        currentPost = transform.position;
       
        //match height
        if (!chasePlayer)
        {
            targetPost.x = currentPost.x;
            if (GetComponent<EnemyAI>().controller != null)
            {
                GetComponent<EnemyAI>().controller.SetTrigger("Walking");
            }
        }
        
        Vector3 direction = targetPost - currentPost ;
        Vector3 distance = direction;
        // A one-off upward push of 10 on the velocity starts the hop, while the loop below moves
        // the transform directly.
        GetComponent<Rigidbody>().velocity += transform.up * 10;
        // The jump lasts until the enemy's z reaches -4 or it falls below y 0. currentPost is
        // refreshed on each pass, so this test sees the new position.
        while (currentPost.z > -4)
        {
            if (moveSpeedModifier == 1.0f)
            {
                if (!lookAtTarget)
                {
                    transform.LookAt(targetPost);
                }        

            }

            currentPost = transform.position;

            distance = targetPost  - currentPost;
            transform.position = transform.position + direction * Time.deltaTime * moveSpeedModifier;

            if (transform.position.y < 0)
                break;

            yield return new WaitForSeconds(Time.deltaTime);
        }


        // After a 1 second pause, the enemy is put back at its spawn point before EnemyAI resumes
        // control.
        yield return new WaitForSeconds(1.0f);
        transform.position = oriPost;
        GetComponent<EnemyAI>().resetMove();

        ignoreTemporary(GameManager.ZplayMan.transform, false);
    }

    /// <summary>
    /// Charges towards the enemy
    /// </summary>
    IEnumerator chargingForward(Vector3 targetPost)
    {

        // Rotation is frozen and a small forward velocity is set, while the charge itself is the
        // per-frame transform step below.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        GetComponent<Rigidbody>().velocity = transform.forward;
        
        currentPost = transform.position;

        //match height
        if (!chasePlayer)
        {
            targetPost.x = currentPost.x;
        }
        Vector3 direction = targetPost - currentPost;
        Vector3 distance = direction;
        while (Vector3.SqrMagnitude(distance) > 1.0f)
        {
            if (moveSpeedModifier == 1.0f)
            {
                if (!lookAtTarget)
                {
                    if (GetComponent<EnemyAI>().controller != null)
                    {
                        // Animation speed follows squared distance divided by 15, so it falls as
                        // the enemy closes in: 15 units away gives 225/15 = 15, and 3 units gives
                        // 0.6.
                        GetComponent<EnemyAI>().controller.SetFloat("Speed", Vector3.SqrMagnitude(distance)/15f);
                    }
                }
            }

            currentPost = transform.position;
            currentPost.y = 0;
            distance =  targetPost - currentPost ;
            transform.position = transform.position + direction * Time.deltaTime * moveSpeedModifier;
            yield return new WaitForSeconds(Time.deltaTime);
        }
  
        if (GetComponent<HealthManager>().ignoreCounting == false)
        {
            GetComponent<EnemyAI>().respawnEnemy();
        }
        else
        {
            GetComponent<HealthManager>().die();
        }

        // resetMove runs in both outcomes, after either the respawn or the death.
        GetComponent<EnemyAI>().resetMove();
        ignoreTemporary(GameManager.ZplayMan.transform, false);
    }
}
