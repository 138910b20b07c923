using UnityEngine;

/// <summary>
/// Start and Update are empty; it has no behaviour of its own.
/// </summary>
public class TriggerCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
