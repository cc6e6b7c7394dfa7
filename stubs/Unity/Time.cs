// Stand-in for Unity's Time: advanced by the host once per frame. deltaTime is the frame's time
// times timeScale, time is the sum of those.
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Time.time kept in double, so that sums and due times of invokes stay exact.</summary>
		internal static double timeValue;

		public static float time => (float)timeValue;
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float frameTime)
		{
			deltaTime = frameTime * timeScale;
			timeValue += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			timeValue = 0;
			deltaTime = 0;
			timeScale = 1f;
			// frameCount goes on: the game's statics outlive a reset and must not see a frame number again.
		}
	}
}
