// Stand-in for the Unity engine: the plane of points p with Dot(normal, p) + distance == 0.
namespace UnityEngine
{
	public struct Plane
	{
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 inNormal, float d) { normal = inNormal.normalized; distance = d; }
		public Plane(Vector3 inNormal, Vector3 inPoint) : this(inNormal, 0) { distance = -Vector3.Dot(normal, inPoint); }
		// enter is how far along the ray it meets the plane; false when parallel or behind the origin.
		public bool Raycast(Ray ray, out float enter)
		{
			float v = Vector3.Dot(ray.direction, normal);
			enter = v == 0 ? 0 : (-Vector3.Dot(ray.origin, normal) - distance) / v;
			return enter > 0;
		}
	}
}
