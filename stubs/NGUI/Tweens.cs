// Stand-in for the NGUI add-on's tweens and helpers (not the real library): tweens run from
// `from` to `to` over `duration` seconds while enabled and disable themselves at the end;
// SpringPanel eases its object to a target; UIFollowTarget keeps its object over a 3D target.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;

	float factor;        // 0 at `from`, 1 at `to`
	float direction = 1f;

	/// <summary>Jumps to the start of the current direction (0 forward, 1 reverse).</summary>
	public void ResetToBeginning()
	{
		factor = direction < 0f ? 1f : 0f;
		Sample(factor);
	}

	public void PlayForward() { direction = 1f; enabled = true; }

	public void PlayReverse() { direction = -1f; enabled = true; }

	protected void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		factor += duration > 0f ? direction * dt / duration : direction;
		bool done = direction > 0f ? factor >= 1f : factor <= 0f;
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (done) enabled = false;
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

/// <summary>Tweens the color of the widget on the same object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, f);
	}
}

/// <summary>Moves its object's localPosition toward target, then disables itself.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		float t = 1f - (float)Math.Exp(-strength * Time.unscaledDeltaTime);
		Vector3 p = Vector3.Lerp(transform.localPosition, target, t);
		if ((p - target).magnitude < 0.01f)
		{
			p = target;
			enabled = false;
		}
		transform.localPosition = p;
	}
}

/// <summary>
/// Keeps its object over target: the target's screen point in gameCamera (Camera.main when
/// unset) is turned back into a world point by uiCamera, or, without uiCamera, into a local
/// position measured from the screen centre.
/// </summary>
public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;

	void LateUpdate()
	{
		Camera cam = gameCamera != null ? gameCamera : Camera.main;
		if (target == null || cam == null) return;
		Vector3 screen = cam.WorldToScreenPoint(target.position);
		if (uiCamera != null)
			transform.position = uiCamera.ScreenToWorldPoint(screen);
		else
			transform.localPosition = new Vector3(screen.x - Screen.width / 2f, screen.y - Screen.height / 2f, 0f);
	}
}
