// Stand-in for the Unity engine: Animation and its clips and curves. A playing clip's
// "localPosition.x/y/z" curves are evaluated each frame onto the transform (an additive clip adds
// its change to where the transform is); its events are sent as messages when their time passes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		// Tangents do not shape the stand-in's curves, which are linear between keys.
		public void SmoothTangents(int index, float weight) { }

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		internal readonly List<Tuple<string, Type, string, AnimationCurve>> curves = new List<Tuple<string, Type, string, AnimationCurve>>();
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public float length
		{
			get { return curves.SelectMany(c => c.Item4.keys).Select(k => k.time).Concat(events.Select(e => e.time)).DefaultIfEmpty(0).Max(); }
		}

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves.RemoveAll(c => c.Item1 == relativePath && c.Item2 == type && c.Item3 == propertyName);
			if (curve != null) curves.Add(Tuple.Create(relativePath, type, propertyName, curve));
		}

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }

		// Sets the localPosition curves' values at `to`, or adds their change since `from`.
		internal void Move(Transform root, float from, float to, bool additive)
		{
			foreach (var c in curves.Where(c => c.Item2 == typeof(Transform) && c.Item3.StartsWith("localPosition.")))
			{
				Transform t = c.Item1 == "" ? root : root.Find(c.Item1);
				if (t == null) continue;
				int axis = c.Item3[c.Item3.Length - 1] - 'x';
				Vector3 p = t.localPosition;
				p[axis] = additive ? p[axis] + c.Item4.Evaluate(to) - c.Item4.Evaluate(from) : c.Item4.Evaluate(to);
				t.localPosition = p;
			}
		}
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public AnimationBlendMode blendMode;
		public WrapMode wrapMode;
		public int layer;
		public float time;
		public bool enabled;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		internal readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }

		/// <summary>
		/// Stops every state before playing, whatever its layer, while Unity's Play stops only the
		/// animations in the same layer.
		/// </summary>
		public bool Play(string name)
		{
			Stop();
			return Blend(name);
		}

		public bool Blend(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			s.enabled = true;
			s.time = 0;
			Apply(s, 0, 0);
			return true;
		}

		/// <summary>
		/// Switches at once, with no fade, while Unity's CrossFade blends from the playing
		/// animations over a fade time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void Stop() { foreach (AnimationState s in states) s.enabled = false; }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.enabled = false; }

		internal void Sample()
		{
			if (!enabled) return;
			foreach (AnimationState s in states.Where(s => s.enabled).ToList())
			{
				float before = s.time, length = s.length;
				s.time += Time.deltaTime;
				if (s.wrapMode == WrapMode.Loop && length > 0 && s.time > length) { Apply(s, before, length); before = 0; s.time -= length; }
				Apply(s, before, Math.Min(s.time, length));
				// PingPong is treated like Once here and stops at the end, while Unity plays such
				// a clip forward and back without end.
				if (s.time >= length && s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.ClampForever) s.enabled = false;
			}
		}

		// Moves the transforms from the curves' values at `from` to those at `to`, and sends the
		// events whose time lies between.
		void Apply(AnimationState s, float from, float to)
		{
			s.clip.Move(transform, from, to, s.blendMode == AnimationBlendMode.Additive);
			foreach (AnimationEvent e in s.clip.events.Where(e => e.time > from && e.time <= to || e.time == 0 && from == 0 && to == 0))
				foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				{
					// Type.GetMethod(string) finds only public methods, so a non-public handler
					// gets no event here, while Unity sends the event to it too.
					var m = b.GetType().GetMethod(e.functionName);
					if (m != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { e.objectReferenceParameter });
				}
		}
	}
}
