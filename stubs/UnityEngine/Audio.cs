// Stand-in for the engine's audio (AudioClip, AudioSource, AudioListener). Nothing is heard:
// sources keep a record of the clips they were asked to play.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	// A named clip asset; the host makes them with new AudioClip("name").
	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		// Names of the clips played (Play and PlayOneShot), in order.
		[NonSerialized] public List<string> played = new List<string>();
		// Names of the clips given to PlayClipAtPoint since the last reset.
		public static List<string> playedAtPoint = new List<string>();

		bool playing, paused;

		static AudioSource()
		{
			EngineHost.OnReset += delegate { playedAtPoint.Clear(); };
		}

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			paused = false;
			playing = clip != null;
			if (playing)
				played.Add(clip.name);
		}

		public void Stop()
		{
			playing = paused = false;
		}

		public void Pause()
		{
			if (playing)
			{
				playing = false;
				paused = true;
			}
		}

		public void UnPause()
		{
			if (paused)
			{
				paused = false;
				playing = true;
			}
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip != null)
				played.Add(clip.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			if (clip != null)
				playedAtPoint.Add(clip.name);
		}

		public string Describe()
		{
			return "AudioSource clip=" + (clip != null ? clip.name : "none") + (playing ? " playing" : paused ? " paused" : "")
				+ " volume=" + volume.ToString(CultureInfo.InvariantCulture) + " played: " + Records.Tail(played);
		}
	}

	public class AudioListener : Behaviour
	{
	}

	// Shared by the Describe() methods of the stand-ins.
	internal static class Records
	{
		// The last ten entries, comma separated, with the total when there were more.
		internal static string Tail(List<string> list)
		{
			int skip = Math.Max(0, list.Count - 10);
			string s = string.Join(", ", list.GetRange(skip, list.Count - skip));
			return skip > 0 ? "(" + list.Count + " in all) ..., " + s : s;
		}
	}
}
