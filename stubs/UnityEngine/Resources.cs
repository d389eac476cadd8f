// Stand-in for the Unity engine: Resources, read from the Resources folder beside the game's
// assembly. Texts come from PATH.txt or PATH.xml; a GameObject comes from the placeholder prefab
// PATH.prefab: one component type a line, added in order to one GameObject named after the file,
// with optional `field=Child` (a child of that name, made empty when absent), `field=@Other/Prefab`,
// `field=Name` for an asset field such as an AudioClip (a blank asset of that name) or a plain value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(Root, path);
			if (type.IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in new[] { ".txt", ".xml" })
					if (File.Exists(file + ext))
						return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ext) };
			if (!type.IsAssignableFrom(typeof(GameObject)) || !File.Exists(file + ".prefab")) return null;
			GameObject prefab;
			if (!prefabs.TryGetValue(path, out prefab) || !prefab)
				prefabs[path] = prefab = BuildPrefab(file + ".prefab");
			return prefab;
		}

		static GameObject BuildPrefab(string file)
		{
			bool wasLoading = Runtime.loadingAsset;
			Runtime.loadingAsset = true;
			try
			{
				GameObject go = new GameObject(Path.GetFileNameWithoutExtension(file));
				Runtime.assets.Add(go);
				foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
				{
					string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					Type type = Runtime.TypeByName(parts[0]) ?? typeof(Object).Assembly.GetType("UnityEngine." + parts[0]);
					Component c = go.GetComponent(type) ?? go.AddComponent(type);
					foreach (string[] setting in parts.Skip(1).Select(p => p.Split(new[] { '=' }, 2)))
						SetField(c, setting[0], setting[1]);
				}
				return go;
			}
			finally { Runtime.loadingAsset = wasLoading; }
		}

		static void SetField(Component c, string name, string value)
		{
			FieldInfo field = null;
			for (Type t = c.GetType(); field == null && t != null; t = t.BaseType)
				field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			GameObject target;
			if (value.StartsWith("@"))
				target = (GameObject)Load(value.Substring(1), typeof(GameObject));
			else if (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType))
			{
				Transform child = c.transform.Find(value);
				if (child == null)
				{
					child = new GameObject(value).transform;
					child.parent = c.transform;
				}
				target = child.gameObject;
			}
			else if (typeof(Object).IsAssignableFrom(field.FieldType))
			{
				// An asset such as an AudioClip or a Material: a blank one named by the value.
				Object asset = (Object)Runtime.Create(field.FieldType);
				asset.name = value;
				field.SetValue(c, asset);
				return;
			}
			else
			{
				field.SetValue(c, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value) : Convert.ChangeType(value, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
				return;
			}
			field.SetValue(c, field.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(field.FieldType));
		}

		// Every object of the type, inactive ones and loaded assets included.
		public static Object[] FindObjectsOfTypeAll(Type type) { return Runtime.Find(type, true, true); }
	}
}
