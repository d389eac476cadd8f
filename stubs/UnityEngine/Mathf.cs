// Stand-in for the Unity engine: float maths helpers.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Deg2Rad = PI / 180;
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int i) => Math.Abs(i);
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Max(params float[] values) => values.Max();
		public static int Max(int a, int b) => Math.Max(a, b);
		// Halves go to the even neighbour, as in the engine.
		public static int RoundToInt(float f) => (int)MathF.Round(f);
		// 1 for zero, as in the engine.
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Tan(float f) => MathF.Tan(f);
	}
}
