// Stand-in for the Unity engine: Input, set by the host for the next frame, and the mouse messages.
namespace UnityEngine
{
	public enum KeyCode { None, Mouse0 = 323, Mouse1, Mouse2 }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static string inputString = "";
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		static bool held, down, up;
		static float scroll;
		static GameObject pressed, releasedOver;
		internal static bool nextDown, nextUp;
		internal static GameObject nextPressed, nextReleasedOver;
		internal static string nextInput = "";
		internal static float nextScroll;

		/// <summary>
		/// Buttons other than 0 always give false in this stub; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return key == KeyCode.Mouse0 && held; }
		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Mouse0 && up; }
		/// <summary>
		/// Other axis names give 0 here, while Unity throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? scroll : 0; }

		internal static void BeginFrame()
		{
			down = nextDown;
			up = nextUp;
			if (down) { held = true; pressed = nextPressed; }
			if (up) { held = false; releasedOver = nextReleasedOver; }
			inputString = nextInput;
			scroll = nextScroll;
			nextDown = nextUp = false;
			nextPressed = nextReleasedOver = null;
			nextInput = "";
			nextScroll = 0;
		}

		// OnMouseDown on the pressed object; on release OnMouseUp on it, then OnMouseUpAsButton if
		// the release is over the same object.
		internal static void SendMouseMessages()
		{
			if (down && pressed) Runtime.Send(pressed, "OnMouseDown");
			if (up && pressed)
			{
				GameObject was = pressed;
				pressed = null;
				Runtime.Send(was, "OnMouseUp");
				if (was == releasedOver) Runtime.Send(was, "OnMouseUpAsButton");
			}
		}

		internal static void Reset()
		{
			held = down = up = false;
			pressed = releasedOver = null;
			touches = new Touch[0];
			BeginFrame();
		}
	}
}
