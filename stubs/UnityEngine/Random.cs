// Stand-in for the Unity engine: random numbers.
namespace UnityEngine
{
	public static class Random
	{
		// max is left out.
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
		// Anywhere in min..max.
		public static float Range(float min, float max) => min + (max - min) * (float)System.Random.Shared.NextDouble();
	}
}
