// Stand-in for the engine's TrailRenderer and textures: nothing is drawn.
using System;

namespace UnityEngine
{
	public class TrailRenderer : Component
	{
		public bool enabled = true;

		public string Describe()
		{
			return "TrailRenderer " + (enabled ? "on" : "off");
		}
	}

	public class Texture : Object
	{
	}

	// A named texture asset; the host makes them with new Texture2D("name").
	public class Texture2D : Texture
	{
		public Texture2D(string name)
		{
			this.name = name;
		}
	}
}
