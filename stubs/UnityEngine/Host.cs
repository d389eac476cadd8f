// Stand-in for the Unity engine: the host-facing part that Unity has no API for. The example host
// and the tests run frames, load scenes, press objects, click GUI texts and type through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		// Builds the named scene's objects; Application.LoadLevel calls it.
		public static Action<string> SceneBuilder;

		public static IList<string> Drawn { get { return GUI.drawn; } }
		public static IList<string> Logs { get { return Debug.logs; } }
		public static IList<string> OpenedURLs { get { return Application.openedURLs; } }

		// An empty world at time 0, saving into the given folder.
		public static void Reset(string persistentDataPath)
		{
			Runtime.Reset();
			Input.Reset();
			GUI.BeginFrame();
			GUI.EndFrame();
			Debug.logs.Clear();
			Application.openedURLs.Clear();
			Application.quitRequested = false;
			Application.loadedLevelName = "";
			Application.persistentDataPath = persistentDataPath;
			Directory.CreateDirectory(persistentDataPath);
		}

		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
			Frame();
		}

		public static void Frame() { Runtime.Frame(); }
		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
		public static void Wait(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end) Frame();
		}

		// Clicks the GUI control drawn with this text in the next frame (the nth one where several
		// are); says whether one was there.
		public static bool ClickGUI(string text, int nth = 1)
		{
			GUI.nextClick = text;
			GUI.nextNth = nth;
			Frame();
			return GUI.clicked;
		}

		// Types into the GUI text field of the next frame.
		public static void TypeText(string text)
		{
			GUI.nextTyped = text;
			Frame();
		}

		// Presses the mouse over an object (null: over nothing) for a frame.
		public static void Press(GameObject over)
		{
			if (over != null) MoveMouse(over.transform.position);
			Input.nextDown = true;
			Input.nextPressed = over;
			Frame();
		}

		public static void Release(GameObject over)
		{
			if (over != null) MoveMouse(over.transform.position);
			Input.nextUp = true;
			Input.nextReleasedOver = over;
			Frame();
		}

		public static void Click(GameObject over)
		{
			Press(over);
			Release(over);
		}

		// Puts the mouse over a world point as the main camera sees it.
		public static void MoveMouse(Vector3 world)
		{
			Camera camera = Camera.main;
			Input.mousePosition = camera == null ? world : camera.WorldToScreenPoint(world);
		}

		public static void Keys(string typed)
		{
			Input.nextInput = typed;
			Frame();
		}

		public static void Scroll(float amount)
		{
			Input.nextScroll = amount;
			Frame();
		}

		// Fingers first put down stay for two frames: a script added on the first (a pinch) takes
		// its start on the second.
		public static void Touch(params Vector2[] positions)
		{
			bool down = Input.touchCount < positions.Length;
			Input.touches = positions.Select(p => new Touch { position = p }).ToArray();
			Frame();
			if (down) Frame();
		}

		// The texts of the scene's active text meshes.
		public static IEnumerable<string> Texts()
		{
			return Runtime.objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<TextMesh>().Select(t => t.text);
		}
	}
}
