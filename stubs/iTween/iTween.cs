// Stand-in for the iTween add-on (not the real library): ScaleTo animates a GameObject's
// localScale over a time, through an iTween component on that object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;
	bool realTime;

	/// <summary>Pairs of key, value: "scale" (Vector3), "time" (seconds), "ignoretimescale" (bool).</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		// A new scale tween on the same object replaces the one running there.
		iTween tween = target.GetComponent<iTween>();
		if (tween == null) tween = target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = args.ContainsKey("scale") ? (Vector3)args["scale"] : tween.from;
		tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.realTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.elapsed = 0f;
		tween.enabled = true;
	}

	void Update()
	{
		elapsed += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		float f = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		transform.localScale = Vector3.Lerp(from, to, f);
		if (f >= 1f) enabled = false;
	}
}
