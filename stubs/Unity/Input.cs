// Stand-in for Unity's Input, Touch and Screen: what the device reports, as the host sets it
// (Host.SetMouse, SetKey, SetTouches, SetAcceleration). GetMouseButtonDown/Up and GetKeyDown
// are true in the one frame whose held state differs from the previous frame's.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// What the host says is held now, what was held when this frame began, and what was held
		// during the previous frame (which Down and Up compare with).
		internal static bool mouseHeld;
		static bool mouseHeldThisFrame;
		static bool mouseHeldBefore;
		internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysHeldThisFrame = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysHeldBefore = new HashSet<KeyCode>();
		internal static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }

		/// <summary>Only the primary button (0) is ever held.</summary>
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !mouseHeldBefore;
		public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && mouseHeldBefore;
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keysHeld.Contains(key) && !keysHeldBefore.Contains(key);
		public static Touch[] touches => (Touch[])touchList.Clone();

		/// <summary>
		/// At the start of each frame: what was held during the previous frame becomes "before".
		/// </summary>
		internal static void BeginFrame()
		{
			mouseHeldBefore = mouseHeldThisFrame;
			mouseHeldThisFrame = mouseHeld;
			keysHeldBefore.Clear();
			keysHeldBefore.UnionWith(keysHeldThisFrame);
			keysHeldThisFrame.Clear();
			keysHeldThisFrame.UnionWith(keysHeld);
		}

		internal static void Reset()
		{
			mouseHeld = mouseHeldThisFrame = mouseHeldBefore = false;
			keysHeld.Clear();
			keysHeldThisFrame.Clear();
			keysHeldBefore.Clear();
			touchList = new Touch[0];
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}
}
