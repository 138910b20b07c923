// Stand-in for the engine's ParticleSystem: nothing is emitted; a system is alive for
// `duration` seconds (scaled time) after Play.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 1f;

		bool playing;
		float startTime;

		public bool isPlaying { get { return playing && Time.time - startTime < duration; } }

		public void Play(bool withChildren = true)
		{
			playing = true;
			startTime = Time.time;
			if (withChildren)
				EachChild(transform, delegate(ParticleSystem ps) { ps.Play(false); });
		}

		public void Stop()
		{
			playing = false;
		}

		public bool IsAlive(bool withChildren = true)
		{
			bool alive = isPlaying;
			if (withChildren)
				EachChild(transform, delegate(ParticleSystem ps) { alive |= ps.isPlaying; });
			return alive;
		}

		public string Describe()
		{
			return "ParticleSystem " + (isPlaying ? "playing" : "stopped");
		}

		// The systems on every object below t.
		static void EachChild(Transform t, Action<ParticleSystem> action)
		{
			for (int i = 0; i < t.childCount; i++)
			{
				Transform c = t.GetChild(i);
				ParticleSystem ps = c.GetComponent<ParticleSystem>();
				if (ps != null)
					action(ps);
				EachChild(c, action);
			}
		}
	}
}
