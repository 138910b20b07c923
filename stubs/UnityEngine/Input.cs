// Stand-in for the engine's Input: one touch and mouse button 0, as the host set them
// (EngineHost.SetTouch / ClearTouch / SetMouse) for the next frames.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static bool hasTouch, touchPending;
		static Touch touch, pendingTouch;
		static bool mouseHeld, mouseDown, mouseUp, pendingDown, pendingUp;
		static Vector3 mousePos;

		/// <summary>
		/// At most one touch exists here, so the count is 0 or 1. Unity counts every finger on the
		/// screen.
		/// </summary>
		public static int touchCount { get { return hasTouch ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index != 0 || !hasTouch) throw new ArgumentException("Index out of bounds.");
			return touch;
		}
		/// <summary>
		/// Only button 0 is tracked here. Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static Vector3 mousePosition { get { return mousePos; } }

		internal static void SetTouch(TouchPhase phase, Vector2 position)
		{
			pendingTouch = new Touch();
			pendingTouch.phase = phase;
			pendingTouch.position = position;
			touchPending = true;
		}

		internal static void ClearTouch() { hasTouch = touchPending = false; }

		internal static void SetMouse(bool down, Vector2 position)
		{
			mousePos = position;
			mouseHeld = down;
			if (down) pendingDown = true; else pendingUp = true;
		}

		// At the start of each frame: apply what the host set, age the touch.
		internal static void NextFrame()
		{
			if (touchPending) { touch = pendingTouch; hasTouch = true; touchPending = false; }
			else if (hasTouch)
			{
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) hasTouch = false;
				else touch.phase = TouchPhase.Stationary;
			}
			mouseDown = pendingDown;
			mouseUp = pendingUp;
			pendingDown = pendingUp = false;
		}

		internal static void Reset()
		{
			hasTouch = touchPending = mouseHeld = mouseDown = mouseUp = pendingDown = pendingUp = false;
			mousePos = Vector3.zero;
		}
	}
}
