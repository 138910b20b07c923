/*
 * Each time this component is enabled, it activates the assigned GameObject, if one is set.
 */
using UnityEngine;

public class PlayWhenActive : MonoBehaviour {
	public GameObject enableThis;
	
	void OnEnable() {
		if (enableThis!=null) {
			enableThis.SetActive(true);
		}
	}
}
