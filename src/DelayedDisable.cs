/*
 * After delayedLoading seconds, moves the object to the world origin and deactivates it.
 */
using UnityEngine;
using Soomla.Store;

public class DelayedDisable : MonoBehaviour {

	public float delayedLoading = 0.5f;

	// Use this for initialization
	void Start () {
		Invoke("disableThis", delayedLoading);
	}

	void disableThis(){
		gameObject.transform.position = Vector3.zero;
		gameObject.SetActive(false);
	}
}
