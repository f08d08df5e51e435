// Stand-in for the Unity engine: Random, seedable.
namespace UnityEngine
{
	public static partial class Random
	{
		static System.Random rng = new System.Random();
		static int seedValue;

		public static int seed { get { return seedValue; } set { InitState(value); } }
		public static void InitState(int seed) { seedValue = seed; rng = new System.Random(seed); }

		// max exclusive for ints, inclusive for floats, as Unity has it
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static Vector3 insideUnitSphere
		{
			get { while (true) { Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); if (p.sqrMagnitude <= 1f) return p; } }
		}
	}
}
