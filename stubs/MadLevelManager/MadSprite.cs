// Stand-in for the Mad Level Manager add-on's sprite (not the real library): pointer events as
// delegate fields that the host raises through MouseEnter/MouseExit/MouseDown/Tap, and a
// localScale animation with an easing.
using UnityEngine;

namespace MadLevelManager
{
	public static class MadiTween
	{
		public enum EaseType { easeOutElastic }

		public static float Ease(EaseType type, float t)
		{
			// easeOutElastic: overshoots and settles at 1.
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
		}
	}

	public class MadSprite : MonoBehaviour
	{
		public delegate void Handler(MadSprite sprite);

		[System.NonSerialized] public Handler onMouseEnter;
		[System.NonSerialized] public Handler onMouseExit;
		[System.NonSerialized] public Handler onMouseDown;
		[System.NonSerialized] public Handler onTap;

		public void MouseEnter() { if (onMouseEnter != null) onMouseEnter(this); }
		public void MouseExit() { if (onMouseExit != null) onMouseExit(this); }
		public void MouseDown() { if (onMouseDown != null) onMouseDown(this); }
		public void Tap() { if (onTap != null) onTap(this); }

		Vector3 from, to;
		float time, elapsed = -1f; // elapsed < 0: no animation
		MadiTween.EaseType ease;

		/// <summary>Animates localScale to scale over time seconds; replaces a running animation.</summary>
		public void AnimScaleTo(Vector3 scale, float time, MadiTween.EaseType easeType)
		{
			from = transform.localScale;
			to = scale;
			this.time = time;
			ease = easeType;
			elapsed = 0f;
		}

		void Update()
		{
			if (elapsed < 0f) return;
			elapsed += Time.deltaTime;
			float t = time > 0f ? elapsed / time : 1f;
			transform.localScale = from + (to - from) * MadiTween.Ease(ease, t);
			if (t >= 1f) elapsed = -1f;
		}
	}
}
