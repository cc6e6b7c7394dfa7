// Stand-in for Unity's Mathf: float math helpers with Unity's conventions (Lerp clamps t,
// Sign(0) is 1, angles in degrees for LerpAngle and DeltaAngle, RoundToInt rounds halves to even).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);
		public const float Infinity = float.PositiveInfinity;

		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Tan(float f) => (float)Math.Tan(f);
		/// <summary>Log10(0) is negative infinity.</summary>
		public static float Log10(float f) => (float)Math.Log10(f);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
		public static int RoundToInt(float f) => (int)Math.Round(f);

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);

		/// <summary>a + (b - a) * t, with t clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		/// <summary>Like Lerp, for angles in degrees: goes the short way round.</summary>
		public static float LerpAngle(float a, float b, float t) => a + DeltaAngle(a, b) * Clamp01(t);

		/// <summary>The shortest turn from current to target, in -180..180 degrees.</summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360f);
			return delta > 180f ? delta - 360f : delta;
		}

		/// <summary>t wrapped into 0..length.</summary>
		public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);

		/// <summary>t bouncing between 0 and length.</summary>
		public static float PingPong(float t, float length) => length - Math.Abs(Repeat(t, length * 2f) - length);
	}
}
