// Stand-in for the engine's Camera: a top-down orthographic view. Screen x follows world x and
// screen y follows world z, pixelsPerUnit pixels per unit, centred on the camera's position.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float pixelsPerUnit = 40f;

		// The first active, enabled camera on an object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					foreach (Camera cam in go.GetComponents<Camera>())
						if (cam.enabled)
							return cam;
				return null;
			}
		}

		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }

		// z is the depth below the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			return new Vector3(Screen.width * 0.5f + (position.x - cam.x) * pixelsPerUnit,
				Screen.height * 0.5f + (position.z - cam.z) * pixelsPerUnit,
				cam.y - position.y);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			return new Vector3(cam.x + (position.x - Screen.width * 0.5f) / pixelsPerUnit,
				cam.y - position.z,
				cam.z + (position.y - Screen.height * 0.5f) / pixelsPerUnit);
		}

		// Straight down from the camera's height over that screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.down);
		}
	}
}
