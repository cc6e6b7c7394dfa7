// Stand-in for Unity's Random: one generator, seeded from the clock when the program starts, as
// each run differs; Host.Reset seeds it with 1, so a test is repeatable.
// Range(int, int) excludes max; Range(float, float) includes both ends.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random(Environment.TickCount);

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		/// <summary>min..max-1; min when they are equal.</summary>
		public static int Range(int min, int max) => (int)(min + generator.NextInt64((long)max - min));

		/// <summary>Anywhere from min to max, both included; min may be above max.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;

		/// <summary>0..1, both included.</summary>
		public static float value => generator.Next(0, (1 << 24) + 1) / (float)(1 << 24);

		/// <summary>A random point on the sphere of radius 1, evenly spread.</summary>
		public static Vector3 onUnitSphere
		{
			get
			{
				double z = generator.NextDouble() * 2 - 1;
				double angle = generator.NextDouble() * 2 * Math.PI;
				double r = Math.Sqrt(1 - z * z);
				return new Vector3((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)), (float)z);
			}
		}
	}
}
