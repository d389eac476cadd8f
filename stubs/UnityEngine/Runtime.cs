// Stand-in for the Unity engine: the player loop that Unity runs natively (messages, coroutines,
// destruction, level loading, cloning). Internal: scripts reach it through the engine's own API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> assets = new List<GameObject>();
		internal static bool loadingAsset;
		internal static string pendingLevel;
		internal static int frameCount;
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static int deferring;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static object Create(Type type) { return Activator.CreateInstance(type, true); }

		internal static Type TypeByName(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethod(name, Members | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			return m;
		}

		// Calls a message on a script; an exception is logged and the frame goes on, as in the engine.
		internal static void Send(Component c, string message)
		{
			MonoBehaviour script = c as MonoBehaviour;
			if (script == null || c.destroyed) return;
			MethodInfo m = Method(c.GetType(), message);
			if (m == null) return;
			try
			{
				IEnumerator routine = m.Invoke(c, null) as IEnumerator;
				// Any message that returns an IEnumerator runs here as a coroutine, whereas Unity
				// does so only for some messages such as Start, not for Awake or Update.
				if (routine != null) StartCoroutine(script, routine, null);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
		}

		internal static void Send(GameObject g, string message)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
				if (b.enabled) Send(b, message);
		}

		// Awake and OnEnable wait until a scene or a clone is fully built, so they see its fields set.
		internal static void Awaken(Component c)
		{
			if (deferring > 0) { pendingAwake.Add(c); return; }
			// Awake is sent even when the object is inactive, whereas Unity holds it back until
			// the object is first active in the hierarchy.
			Send(c, "Awake");
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && c.gameObject.activeSelf) Send(c, "OnEnable");
		}

		internal static void Build(Action build)
		{
			deferring++;
			try { build(); }
			finally { deferring--; }
			if (deferring > 0) return;
			List<Component> awake = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (Component c in awake) Awaken(c);
		}

		internal static void Destroy(Object o, bool immediate)
		{
			if (!o) return;
			if (immediate) DestroyNow(o); else pendingDestroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component part in g.components.ToList()) DestroyNow(part);
				Transform parent = g.transform.parent;
				if (parent != null) parent.children.Remove(g.transform);
				objects.Remove(g);
				// An asset is destroyed and dropped from the list like any other object, whereas
				// Unity refuses to destroy assets unless DestroyImmediate is told to allow it.
				assets.Remove(g);
			}
			else if (c != null)
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.enabled && c.gameObject.activeSelf) Send(c, "OnDisable");
				Send(c, "OnDestroy");
				if (!(c is Transform)) c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static Object[] Find(Type type, bool includeInactive, bool includeAssets)
		{
			// Only each object's own active flag is read, so a child of an inactive parent is
			// still found, whereas Unity skips objects that are not active in the hierarchy.
			IEnumerable<GameObject> scope = objects.Where(g => includeInactive || g.activeSelf);
			if (includeAssets) scope = scope.Concat(assets.SelectMany(a => a.Tree(true)));
			List<Object> found = type == typeof(GameObject)
				? scope.Cast<Object>().ToList()
				: scope.SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>().ToList();
			Array array = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), array, found.Count);
			return (Object[])array;
		}

		internal static Object Instantiate(Object original) { return Instantiate(original, null, null); }

		// Clones the hierarchy, runs the constructors of the new components, copies their serialised
		// fields and points references inside the original at the clone's own parts.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = null;
			Build(() =>
			{
				clone = CloneTree(source, null, map);
				clone.name = source.name + "(Clone)";
				foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
					CopyFields(pair.Key, pair.Value, map);
				if (position.HasValue) clone.transform.position = position.Value;
				if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			});
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name);
			g.activeSelf = source.activeSelf;
			map[source] = g;
			map[source.transform] = g.transform;
			if (parent != null) { g.transform.parent = parent; }
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)Create(c.GetType());
				copy.gameObject = g;
				g.components.Add(copy);
				map[c] = copy;
				pendingAwake.Add(copy);
			}
			foreach (Transform child in source.transform) CloneTree(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized) continue;
					object value = f.GetValue(from);
					if (!Serialised(f.FieldType)) continue;
					f.SetValue(to, Remap(value, map));
				}
			}
		}

		// The field types the engine serialises: plain values, engine objects, arrays and lists of them.
		static bool Serialised(Type type)
		{
			if (type.IsArray) return Serialised(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serialised(type.GetGenericArguments()[0]);
			// Any struct passes, and arrays of arrays or multi-dimensional arrays pass by their
			// element type, whereas Unity serialises none of these arrays, nor structs without the
			// Serializable attribute other than its own.
			return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && !typeof(IEnumerable).IsAssignableFrom(type);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null)
			{
				IList copy = (IList)Create(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// A serialisable class instance is passed on as it is, so the clone and the original
			// share it, whereas Unity gives the clone its own copy.
			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == owner && c.methodName == methodName)) co.done = true;
		}

		static void Step(Coroutine co)
		{
			bool more = false;
			co.steppedFrame = frameCount;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.ToString()); }
			if (!more) { co.done = true; return; }
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.resumeAt = wait != null ? Time.time + wait.seconds : 0;
			co.waitFor = co.routine.Current as Coroutine;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done) continue;
				if (!co.owner || !co.owner.gameObject.activeSelf) { co.done = true; continue; }
				// Whatever it waits for, a coroutine goes on in a later frame than its last step.
				if (co.steppedFrame == frameCount || (co.waitFor != null && !co.waitFor.done) || Time.time < co.resumeAt) continue;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static List<MonoBehaviour> Running()
		{
			return objects.Where(g => g.activeSelf && !g.destroyed).SelectMany(g => g.components).OfType<MonoBehaviour>()
				.Where(b => b.enabled && !b.destroyed).ToList();
		}

		static void SendAll(string message)
		{
			foreach (MonoBehaviour b in Running())
				if (b.started && b && b.enabled && b.gameObject.activeSelf) Send(b, message);
		}

		internal static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (MonoBehaviour b in Running())
				if (!b.started && b) { b.started = true; Send(b, "Start"); }
			// A renderer that comes into view, its object active and itself enabled, says so.
			foreach (Renderer r in objects.SelectMany(g => g.components).OfType<Renderer>().ToList())
			{
				// No camera or position is checked, so enabled and active counts as seen, whereas
				// in Unity some camera must render it.
				bool shown = r.enabled && r.gameObject.activeSelf;
				if (shown && !r.shown) Send(r.gameObject, "OnBecameVisible");
				r.shown = shown;
			}
			Input.SendMouseMessages();
			SendAll("Update");
			RunCoroutines();
			foreach (Animation a in objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<Animation>().ToList())
				a.Sample();
			SendAll("LateUpdate");
			GUI.BeginFrame();
			SendAll("OnGUI");
			GUI.EndFrame();
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			List<Object> doomed = pendingDestroy.ToList();
			pendingDestroy.Clear();
			foreach (Object o in doomed) DestroyNow(o);
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			Load(level);
		}

		internal static void Load(string level)
		{
			Application.loadedLevelName = level;
			Build(() => Host.SceneBuilder?.Invoke(level));
		}

		internal static void Reset()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			pendingLevel = null;
			frameCount = 0;
			Time.time = 0;
		}
	}
}
