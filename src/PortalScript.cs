/*
 * Moves a ball entering this trigger to one unit in front of the partner portal and reverses its
 * velocity.
 */
using UnityEngine;

public class PortalScript : MonoBehaviour {
	public GameObject partnerPortal;
	void OnTriggerEnter(Collider other){
		if(other.transform.CompareTag("Ball")){
			other.transform.position = partnerPortal.transform.position + partnerPortal.transform.forward;
			other.GetComponent<Rigidbody>().velocity = other.GetComponent<Rigidbody>().velocity * -1f;
		}
	}
}
