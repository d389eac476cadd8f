// Stand-in for the Unity engine: Camera, a perspective or orthographic view from its transform.
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Maps screen points to rays and world points to the screen; main here gives the first enabled
	/// camera, unlike Unity, which needs the MainCamera tag.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;
		float? _aspect;

		public float aspect { get { return _aspect ?? (float)Screen.width / Screen.height; } set { _aspect = value; } }
		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }

		public static Camera main
		{
			get { return (Camera)Runtime.Find(typeof(Camera), false, false).FirstOrDefault(c => ((Camera)c).enabled); }
		}
		public static Camera mainCamera { get { return main; } }

		// Half the view's height at one unit of depth (perspective) or in world units (orthographic).
		float HalfHeight { get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Ray ScreenPointToRay(Vector3 screen)
		{
			float x = (screen.x / Screen.width * 2 - 1) * HalfHeight * aspect;
			float y = (screen.y / Screen.height * 2 - 1) * HalfHeight;
			Quaternion r = transform.rotation;
			return orthographic
				? new Ray(transform.position + r * new Vector3(x, y, 0), r * Vector3.forward)
				: new Ray(transform.position, r * new Vector3(x, y, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float depth = orthographic ? 1 : p.z;
			return new Vector3((p.x / depth / (HalfHeight * aspect) + 1) / 2 * Screen.width, (p.y / depth / HalfHeight + 1) / 2 * Screen.height, p.z);
		}
	}
}
