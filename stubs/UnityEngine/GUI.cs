// Stand-in for the Unity engine: immediate-mode GUI. A button returns true in the frame the host
// clicks its text; the texts drawn in a frame are kept for the host to show. Layout does nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static string nextClick, nextTyped;
		internal static int nextNth;
		static string click, typed;
		static int nth;
		static List<string> drawing = new List<string>();
		internal static List<string> drawn = new List<string>();
		internal static bool clicked;

		internal static void BeginFrame()
		{
			click = nextClick;
			nth = nextNth;
			typed = nextTyped;
			nextClick = nextTyped = null;
			clicked = false;
			drawing = new List<string>();
		}

		internal static void EndFrame() { drawn = drawing; }

		internal static bool Button(string text)
		{
			drawing.Add("[" + text + "]");
			if (click != text || --nth > 0) return false;
			click = null;
			clicked = true;
			return true;
		}

		internal static void Label(string text) { drawing.Add(text); }

		public static bool Button(Rect position, string text) { return Button(text); }
		public static void Label(Rect position, string text) { Label(text); }

		// Returns what the host typed into the field, else the text it was given.
		public static string TextField(Rect position, string text)
		{
			if (typed != null) { text = typed; typed = null; }
			drawing.Add("<" + text + ">");
			return text;
		}
	}

	public static class GUILayout
	{
		public static bool Button(string text) { return GUI.Button(text); }
		public static bool RepeatButton(string text) { return GUI.Button(text); }
		public static void Label(string text) { GUI.Label(text); }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}
}
