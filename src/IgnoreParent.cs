using UnityEngine;

/// <summary>
/// Cancels out the parent's rotation and uniform scale, so this child keeps its own starting
/// rotation and size.
/// </summary>
public class IgnoreParent : MonoBehaviour {
    Vector3 trueRotation;
	// Use this for initialization
	void Start () {
        trueRotation = transform.localEulerAngles;
    }

    // Update is called once per frame
    void Update () {
        transform.localRotation = Quaternion.Euler( - transform.parent.rotation.eulerAngles + trueRotation);
        // Only the parent's x scale is used; for example a parent scaled by 2 gives this object
        // 0.5.
        transform.localScale = Vector3.one * (1 / transform.parent.localScale.x);
	}
}
