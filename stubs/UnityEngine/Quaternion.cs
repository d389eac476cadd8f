// Stand-in for the Unity engine: a rotation as a unit quaternion.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			var a = axis.normalized * MathF.Sin(angle * MathF.PI / 360);
			return new Quaternion(a.x, a.y, a.z, MathF.Cos(angle * MathF.PI / 360));
		}
		// Turns z degrees about the z axis, then x about x, then y about y.
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		// The angles Euler takes back to this rotation, each in 0..360; z is 0 when x is +-90.
		public Vector3 eulerAngles
		{
			get
			{
				double X = x, Y = y, Z = z, W = w, sx = 2 * (W * X - Y * Z), m10 = 2 * (X * Y + W * Z), m11 = W * W - X * X + Y * Y - Z * Z;
				double cx = Math.Sqrt(m10 * m10 + m11 * m11), ey, ez = 0;
				if (cx > 1e-6)
				{
					ey = Math.Atan2(2 * (X * Z + W * Y), W * W - X * X - Y * Y + Z * Z);
					ez = Math.Atan2(m10, m11);
				}
				else ey = Math.Atan2(2 * (W * Y - X * Z), W * W + X * X - Y * Y - Z * Z);
				return new Vector3(Degrees(Math.Atan2(sx, cx)), Degrees(ey), Degrees(ez));
			}
		}
		static float Degrees(double r) { var d = (float)(r * 180 / Math.PI) % 360; return d < 0 ? d + 360 : d; }
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		// v + w t + u x t, with u the vector part and t = 2 u x v.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}
		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}
}
