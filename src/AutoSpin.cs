using UnityEngine;

public class AutoSpin : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		// Orbits a point 0.75 times the parent's x scale above the parent, at 540 degrees per
		// second.
		transform.RotateAround(transform.parent.position + transform.parent.up * 0.75f * transform.parent.localScale.x, 
		                       transform.up, 
		                       -540 * Time.deltaTime);
	}
}
