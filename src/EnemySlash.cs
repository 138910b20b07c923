/*
 * Moves at 5 units/s toward world −z from Start. On touching a "GameController"-tagged collider it
 * deals damage, plays an instantiated effect and destroys its own object, without using any pool.
 */
using UnityEngine;

public class EnemySlash : MonoBehaviour {
    public ParticleSystem effect;
    // Use this for initialization
    void Start () {
        GetComponent<Rigidbody>().velocity = Vector3.forward * -5;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("GameController"))
        {
            other.GetComponent<HealthManager>().takeDamage();
            playEffect();
            Destroy(this.gameObject);
        }
    }

    void playEffect()
    {
        ParticleSystem particle = Instantiate(effect, transform.position, Quaternion.identity) as ParticleSystem;
        particle.Play();
    }
}
