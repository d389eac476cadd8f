// The example host: does the part of Unity that starts the game. It registers the scene builder,
// loads the first scene, then reads the user's hands from standard input, one command a line, and
// prints what the screen shows after each.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Lines are parsed as the command word and the rest. The argument forms listed here are the
	/// ones the switch below reads: whole text for gui, type, click and press, and space-separated
	/// numbers for point, touch, wheel and wait.
	/// </summary>
	const string Help = @"commands:
  gui TEXT[#N]      click the GUI button drawn with TEXT (the Nth one where several are)
  type TEXT         type TEXT into the GUI text field
  click NAME        press and release the mouse on the object NAME
  press NAME        press the mouse on the object NAME (release with: release [NAME])
  point X Y [Z]     move the mouse over the grid point X Y (Z: layer, default 0)
  hold | up         press | release the mouse button where it is
  wheel AMOUNT      turn the mouse wheel (positive: forward)
  touch X1 Y1 X2 Y2 hold two fingers at these screen pixels (touch alone lifts them)
  keys TEXT         type keys (\b backspace, \n enter)
  wait SECONDS      let time pass
  help | quit";

	public static void Main(string[] args)
	{
		// The first argument names the save folder, "SaveData" when none is given. It is made
		// absolute against the current directory before Host.Reset gets it.
		Host.Reset(Path.GetFullPath(args.Length > 0 ? args[0] : "SaveData"));
		// The builder must be in place before the first LoadScene, because loading a scene builds
		// its objects through Scenes.Build.
		Host.SceneBuilder = Scenes.Build;
		// Debug tools are on only when the second argument is exactly "debug". Scenes.Build reads
		// the flag each time the editor scene is built.
		Scenes.DebugTools = args.Length > 1 && args[1] == "debug";
		Host.LoadScene("WBSplashScene");
		Console.WriteLine(Help);
		Show();
		string line;
		// The loop ends when the game asks to quit or standard input ends, since ReadLine then
		// returns null.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			// Splitting into at most two parts keeps the rest whole, so texts for gui and type may
			// hold spaces. For example, "point 3 4" gives words "point" and "3 4", and nums "3"
			// and "4".
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string rest = words.Length > 1 ? words[1] : "";
			string[] nums = rest.Split(' ');
			switch (words[0])
			{
				// Empty lines, help and unknown words go straight to the next line without Show.
				// Quit breaks instead, so the screen is shown once more before the loop sees
				// quitRequested.
				case "": continue;
				case "help": Console.WriteLine(Help); continue;
				case "quit": Application.Quit(); break;
				case "gui":
					// A '#' at index 0 counts as text, not as an index. "Play#2" asks for the
					// second "Play" button, and "Play" alone asks for the first.
					int hash = rest.LastIndexOf('#');
					if (!Host.ClickGUI(hash > 0 ? rest.Substring(0, hash) : rest, hash > 0 ? int.Parse(rest.Substring(hash + 1)) : 1))
						Console.WriteLine("no such button");
					break;
				case "type": Host.TypeText(rest); break;
				case "click": Host.Click(Find(rest)); break;
				case "press": Host.Press(Find(rest)); break;
				case "release": Host.Release(rest == "" ? null : Find(rest)); break;
				case "point":
					Host.MoveMouse(new Vector3(float.Parse(nums[0]), float.Parse(nums[1]), nums.Length > 2 ? float.Parse(nums[2]) : 0));
					// Point is the only command here that runs a frame itself after acting.
					Host.Frame();
					break;
				case "hold": Host.Press(null); break;
				case "up": Host.Release(null); break;
				case "wheel": Host.Scroll(float.Parse(rest)); break;
				// "touch" with no numbers passes an empty array. Otherwise four numbers give the
				// two finger positions.
				case "touch": Host.Touch(rest == "" ? new Vector2[0] : new[] { new Vector2(float.Parse(nums[0]), float.Parse(nums[1])), new Vector2(float.Parse(nums[2]), float.Parse(nums[3])) }); break;
				// The console cannot type these characters, so the two-character escapes are
				// turned into real backspace and newline.
				case "keys": Host.Keys(rest.Replace("\\b", "\b").Replace("\\n", "\n")); break;
				case "wait": Host.Wait(float.Parse(rest)); break;
				default: Console.WriteLine("unknown command; type help"); continue;
			}
			Show();
		}
		if (Application.quitRequested) Console.WriteLine("the game quit");
	}

	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		// The null is still returned, and click, press and release pass it on as it is.
		if (found == null) Console.WriteLine("no object " + name);
		return found;
	}

	/// <summary>
	/// shownLogs counts the log entries already printed, so each Show prints only new ones.
	/// </summary>
	static int shownLogs;
	static Camera shownCamera;

	static void Show()
	{
		// A new scene (a new main camera, also when a scene is loaded again) draws its GUI from its
		// first frame on.
		if (Camera.main != shownCamera) Host.Frame();
		shownCamera = Camera.main;
		Console.WriteLine("== " + Application.loadedLevelName);
		if (Host.Drawn.Count > 0) Console.WriteLine("gui:   " + string.Join("  ", Host.Drawn));
		string[] texts = Host.Texts().Where(t => t != "").ToArray();
		if (texts.Length > 0) Console.WriteLine("texts: " + string.Join(" | ", texts));
		// Only the first line of each log is printed, unless FULL_LOGS is set to any value.
		foreach (string log in Host.Logs.Skip(shownLogs)) Console.WriteLine("log:   " + (Environment.GetEnvironmentVariable("FULL_LOGS") != null ? log : log.Split((char)10)[0]));
		shownLogs = Host.Logs.Count;
		foreach (string url in Host.OpenedURLs) Console.WriteLine("url:   " + url);
		// Clearing after printing means each opened URL is reported once.
		Host.OpenedURLs.Clear();
	}
}
