// Stand-in for the Unity engine: Input. Touches, the mouse and keys are set by the example for
// one frame at a time; a touch also drives the mouse, as Unity does on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319, Mouse0 = 323 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		static readonly List<Touch> touchList = new List<Touch>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static bool mouseDown, mouseHeld, mouseUp;

		public static bool multiTouchEnabled { get; set; }
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		/// <summary>Puts one finger's touch on the screen for the next frame.</summary>
		public static void SetTouch(TouchPhase phase, Vector2 position)
		{
			touchList.Clear();
			touchList.Add(new Touch { fingerId = 0, position = position, phase = phase, tapCount = 1 });
			mousePosition = position;
			mouseDown = phase == TouchPhase.Began;
			mouseUp = phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
			mouseHeld = !mouseUp;
		}
		/// <summary>Presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); keysHeld.Add(key); }

		internal static void EndFrame() { touchList.Clear(); keysDown.Clear(); keysHeld.Clear(); mouseDown = mouseHeld = mouseUp = false; }
		internal static void Clear() { EndFrame(); mousePosition = Vector3.zero; multiTouchEnabled = false; }
	}
}
