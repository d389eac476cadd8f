// Stand-in for the Unity engine: GameObject, a named holder of components with its own active flag.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, keep, isAsset;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			isAsset = Runtime.loadingAsset;
			_transform = (Transform)AddComponent(typeof(Transform));
			if (!isAsset) Runtime.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }

		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (activeSelf == value) return;
				activeSelf = value;
				foreach (Behaviour b in components.OfType<Behaviour>().ToList())
					if (b.enabled) Runtime.Send(b, value ? "OnEnable" : "OnDisable");
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = (Component)Runtime.Create(type);
			c.gameObject = this;
			components.Add(c);
			if (!isAsset) Runtime.Awaken(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return Typed(components.Where(c => !c.destroyed && type.IsInstanceOfType(c)), type); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return Typed(Tree(includeInactive).SelectMany(g => g.GetComponents(type)), type);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// This object and its descendants, depth first; inactive ones are skipped unless asked for.
		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeSelf) yield break;
			yield return this;
			foreach (Transform child in transform)
				foreach (GameObject g in child.gameObject.Tree(includeInactive)) yield return g;
		}

		static Component[] Typed(IEnumerable<Component> found, Type type)
		{
			Component[] list = found.ToArray();
			Array array = Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), list.Length);
			Array.Copy(list, array, list.Length);
			return (Component[])array;
		}

		public void SampleAnimation(AnimationClip clip, float time) { clip.Move(transform, time, time, false); }

		/// <summary>
		/// Matches the name only, so a path containing '/' finds nothing unless an object has that
		/// exact name, while Unity's Find also walks such a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Runtime.objects.FirstOrDefault(g => !g.destroyed && g.activeSelf && g.name == name);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}
}
