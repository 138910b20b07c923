// Stand-in for the engine's UI components (UnityEngine.UI Text, RawImage, Button): plain
// components holding what the project sets; nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";

		public string Describe()
		{
			return "Text: " + text;
		}
	}

	public class RawImage : Graphic
	{
		public string Describe()
		{
			return "RawImage color=" + color;
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;

		public string Describe()
		{
			return "Button interactable=" + interactable;
		}
	}
}
