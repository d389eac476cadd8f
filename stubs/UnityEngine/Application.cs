// Stand-in for the Unity engine: Application, Time, Screen, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistentDataPath");
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName = "";
		public static int targetFrameRate;
		// The host stands in for the editor's play mode.
		public static bool isEditor = true;
		public static bool quitRequested;
		public static readonly List<string> openedURLs = new List<string>();

		// Takes effect at the end of the frame, as in the engine.
		public static void LoadLevel(string name) { Runtime.pendingLevel = name; }
		public static void Quit() { quitRequested = true; }
		// No browser: the URL is recorded, and the host prints it.
		public static void OpenURL(string url) { openedURLs.Add(url); }
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Fixed at a twentieth of a second for every frame, while Unity measures each frame's real
		/// duration.
		/// </summary>
		public static float deltaTime = 0.05f;
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen;
		public static Resolution[] resolutions = { new Resolution { width = 1024, height = 768 } };
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Debug
	{
		public static readonly List<string> logs = new List<string>();
		/// <summary>
		/// Messages are kept in a list for the host instead of going to a console.
		/// </summary>
		public static void Log(object message) { logs.Add(message + ""); }
		public static void LogWarning(object message) { logs.Add("Warning: " + message); }
		public static void LogError(object message) { logs.Add("Error: " + message); }
	}

	// A real store, kept in a file of the persistent data folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _store;
		static string _loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Store
		{
			get
			{
				if (_store == null || _loadedFrom != FilePath)
				{
					_loadedFrom = FilePath;
					_store = File.Exists(FilePath)
						? File.ReadAllLines(FilePath).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]))
						: new Dictionary<string, string>();
				}
				return _store;
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Store.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
		}

		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; return Store.TryGetValue(key, out v) && int.TryParse(v, out int i) ? i : defaultValue; }
		/// <summary>
		/// Each set rewrites the whole file at once, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value) { Store[key] = value.ToString(); Save(); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Store.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Store[key] = value; Save(); }
		public static void DeleteAll() { Store.Clear(); Save(); }
	}
}
