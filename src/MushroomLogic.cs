/*
 * Flattens the mushroom while its HealthManager reports invincibility and restores it afterwards.
 * The grow flag makes each change run once per transition. While flat, gravity and the box
 * collider are off; when invincibility reaches zero or below, both come back and Grow plays.
 */
using UnityEngine;

public class MushroomLogic : MonoBehaviour {
    public HealthManager healthMan;

    private Animator MushromAnim;
    private bool grow = true;
	// Use this for initialization
	void Start () {
        healthMan = GetComponent<HealthManager>();
        MushromAnim = GetComponentInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	    if(healthMan.currentInvincible > 0 && grow)
        {
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<BoxCollider>().enabled = false;
            MushromAnim.SetTrigger("Flatten");
            grow = false;
        }
        else if(healthMan.currentInvincible <= 0 && !grow)
        {
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<BoxCollider>().enabled = true;
            MushromAnim.SetTrigger("Grow");
            grow = true;
        }
	}
}
