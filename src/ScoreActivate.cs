/*
 * Fires the Active trigger on this object's Animator whenever OnActive is called.
 */
using UnityEngine;

public class ScoreActivate : MonoBehaviour {
	void OnActive()
	{
		GetComponent<Transform>().GetComponent<Animator>().SetTrigger("Active");
	}
}
