/*
 * Drives a pooled enemy projectile whose behaviour is chosen by flags. OnEnable runs on each spawn
 * and starts the flagged coroutines, which can grow the projectile, speed it up or turn it toward
 * the target. With rocketLogic set, the projectile climbs and Update drops it onto the target from
 * above. A hit on a "GameController"-tagged collider deals damage, plays an effect, optionally
 * stuns, and returns the projectile to the "GameSingleton" pool. OnDespawned turns the trail off
 * again.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet : MonoBehaviour {
    public bool collideWithWall;
    public bool collideWithBlocker;
    public bool isKickable;
    public bool isHoming;
    public bool isAccelerating;
    public bool isResizing;
    public bool rocketLogic;
    public ParticleSystem effect;
    public float stunPlayer;

    GameObject target;
    bool direction;

    Rigidbody rigid;
    /// <summary>
    /// Holds the negated velocity captured in bulletFiringLogic; both redirect methods scale it.
    /// </summary>
    Vector3 temp;
    float targetResize;

    bool haveTrail;
    TrailRenderer trailObj;

    // Use this for initialization
    void Start () {
        target = GameManager.ZplayMan.gameObject;
        rigid = GetComponent<Rigidbody>();
        if (GetComponent<TrailRenderer>() != null) {
            haveTrail = true;
            trailObj = GetComponent<TrailRenderer>();
        }
    }

    void OnEnable()
    {
        // Fetched here as well as in Start because OnEnable runs before Start on the first
        // activation.
        rigid = GetComponent<Rigidbody>();        
        if(rocketLogic)
        {
            rigid.velocity = Vector3.up*10;
            direction = true;
            transform.localEulerAngles = new Vector3(-90, 0, 0);
            // The shadow girth is set to a quarter of the x scale.
            GetComponent<FS_ShadowSimple>().girth = transform.localScale.x/4;
        }

        if (isAccelerating) {
            StartCoroutine("acceleration");
        }

        if (isResizing) {
            // Scale is reset to one so a respawned object starts small again. Growth to 4 then
            // takes about 30 steps of 0.1 at 0.05 s each, roughly 1.5 s.
            transform.localScale = Vector3.one;
            StartCoroutine("resizing", 4f);
        }

        if (isHoming) {
            transform.localScale = Vector3.one;
            StartCoroutine("homing");
        }

        // haveTrail is set only in Start, so this branch takes effect on spawns after the first.
        if (haveTrail) {
            trailObj.enabled = true;            
        }
    }

    /// <summary>
    /// Call this after the velocity has been given, because temp copies whatever velocity is
    /// current at that moment.
    /// </summary>
    public void bulletFiringLogic(Transform shooter)
    {
        // A redirect sends the bullet back the way it came.
        temp = -rigid.velocity;

        if (collideWithWall)
        {
            GameManager.ZwallMan.enableCollideWithWalls(this.gameObject);
        }

        if (collideWithBlocker)
        {
            GameManager.ZlevelMan.colliderWithBlockers(this.transform);
        }
    }

    void OnDespawned () {
        if (haveTrail) {
            trailObj.enabled = false;
        }
    }

    IEnumerator resizing(float targetSize) {
        if (transform.localScale.x < targetSize) {
            while (transform.localScale.x < targetSize) {
                transform.localScale += Vector3.one * 0.1f;

                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    IEnumerator acceleration() {
        yield return new WaitForSeconds(0.2f);
        // The velocity captured after 0.2 s is the base. Step i sets it to 0.2·i times that base:
        // 0, 0.2×, and so on up to 1.8× on the tenth step, with each step lasting 0.1 s.
        Vector3 speed = rigid.velocity;
        for (int i = 0; i < 10; i++) {
            rigid.velocity = speed * (0.2f*i);
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator homing() {
        yield return new WaitForSeconds(0.2f);
        // The target direction is fixed once, so ten turns of at most 1.5° give at most 15° of
        // homing in total; this code does not change the velocity.
        var targetRotation = Quaternion.LookRotation(target.transform.position - transform.position);        
        for (int i = 0; i < 10; i++) {
            GetComponent<Rigidbody>().MoveRotation(Quaternion.RotateTowards(transform.rotation, targetRotation, 1.5f));
            yield return new WaitForSeconds(0.1f);
        }        
    }

    void Update()
    {
        if(direction == true)
        {
            // When the climbing rocket reaches y = 25, it is moved above the target's x/z
            // position, pointed down and sent falling at 10 units/s. The direction flag is cleared
            // so this happens only once per spawn.
            if(transform.position.y >= 25f && rocketLogic)
            {
                direction = false;
                transform.position = new Vector3(target.transform.position.x, 25f, target.transform.position.z);
                GetComponent<Rigidbody>().velocity = Vector3.up * -10;
                transform.localEulerAngles = new Vector3(90, 0, 0);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("GameController"))
        {
            other.GetComponent<HealthManager>().takeDamage();
            playEffect();
            if (stunPlayer > 0f) {
               GameManager.ZplayMan.stunPlayer(stunPlayer);
            }
            // The object is despawned back into the pool rather than destroyed, so OnDespawned and
            // a later OnEnable reset its state.
            PathologicalGames.PoolManager.Pools["GameSingleton"].Despawn(this.transform);
        }        
        else if (rocketLogic && other.CompareTag("Untagged"))
        {
            // On untagged colliders a rocket plays its effect and keeps existing.
            playEffect();
        }
    }

    void playEffect()
    {
        // The effect is instantiated and is not pooled.
        ParticleSystem particle = Instantiate(effect, transform.position, Quaternion.identity) as ParticleSystem;
        particle.Play();
    }

    public void holdAndRedirect(Vector3 post)
    {
        // The y component is zeroed, x is scaled by a random factor in [−1,1] and z by a factor in
        // [0.8,1.2]. With temp = (2,0,−5), x lands in [−2,2] and z in [−6,−4].
        Vector3 shootDir = new Vector3(Random.Range(-1f, 1f) * temp.x, 0, Random.Range(0.8f, 1.2f) * temp.z);
        GetComponent<Rigidbody>().velocity = shootDir;
    }
    void redirectBall()
    {
        // Uses the same computation as holdAndRedirect.
        Vector3 shootDir = new Vector3(Random.Range(-1f, 1f) * temp.x, 0, Random.Range(0.8f, 1.2f) * temp.z);
        GetComponent<Rigidbody>().velocity = shootDir;
    }
}
