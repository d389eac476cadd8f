// Stand-in for the Unity engine: components and assets that are plain records here, since the
// physics, rendering and sound engines are not rebuilt.
using System.Linq;

namespace UnityEngine
{
	public enum ConfigurableJointMotion { Locked, Limited, Free }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 angularVelocity;
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force, relativeForce;
	}

	public class ConfigurableJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		// A unit cube around the transform (a box collider's own box), scaled with it.
		public Bounds bounds
		{
			get
			{
				BoxCollider box = this as BoxCollider;
				return box == null ? new Bounds(transform.position, transform.lossyScale) : new Bounds(transform.position + box.center, Vector3.Scale(transform.lossyScale, box.size));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal bool shown;
		public Material[] materials = { null };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		public Material sharedMaterial { get { return materials[0]; } set { materials[0] = value; } }

		// From the transform; a text's bounds widen with its longest line and grow with its lines.
		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				if (text == null) return new Bounds(transform.position, transform.lossyScale);
				string[] lines = (text.text ?? "").Split('\n');
				float width = lines.Max(l => l.Length) * text.characterSize * 0.1f * transform.lossyScale.x;
				return new Bounds(transform.position, new Vector3(width, lines.Length * text.characterSize * 0.1f * transform.lossyScale.y, 0));
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	// Holds its settings; no sound is played.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true, isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public float startRotation, startSize = 1, startSpeed = 5;
	}

	public class Texture2D : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}
}
