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
		// Seconds a play lasts; the host may set it.
		public float length = 1f;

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
		float left; // scaled seconds of the clip left when paused, else its end time


		static AudioSource()
		{
			EngineHost.OnReset += delegate { playedAtPoint.Clear(); };
		}

		public bool isPlaying { get { return playing && (loop || Time.time < left); } }

		public void Play()
		{
			paused = false;
			playing = clip != null;
			if (playing)
			{
				played.Add(clip.name);
				left = Time.time + clip.length / Mathf.Abs(pitch);
			}
		}

		public void Stop()
		{
			playing = paused = false;
		}

		public void Pause()
		{
			if (isPlaying)
			{
				playing = false;
				paused = true;
				left -= Time.time;
			}
		}

		public void UnPause()
		{
			if (paused)
			{
				paused = false;
				playing = true;
				left += Time.time;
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
			return "AudioSource clip=" + (clip != null ? clip.name : "none") + (isPlaying ? " playing" : paused ? " paused" : "")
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
