// The player's hands on the device: frames of the fixed frame time, taps on the buttons that the
// UI camera shows, drags and touches. Used by the start program and the tests.
using System;
using UnityEngine;

namespace StartProgram
{
	public static class Device
	{
		public const float FrameTime = 0.02f;

		public static void Frame()
		{
			Host.Frame(FrameTime);
		}

		public static void Run(float seconds)
		{
			Host.Run(seconds, FrameTime);
		}

		/// <summary>
		/// Runs frames until the level is loaded, at most maxSeconds of game time.
		/// </summary>
		public static bool RunUntilLevel(string level, float maxSeconds)
		{
			for (float t = 0; t < maxSeconds && Application.loadedLevelName != level; t += FrameTime)
				Frame();
			return Application.loadedLevelName == level;
		}

		/// <summary>
		/// The active button of that name; the nearest to the UI camera when several show.
		/// </summary>
		public static GameObject Button(string name)
		{
			GameObject found = null;
			foreach (ButtonClickAnimation b in (ButtonClickAnimation[])UnityEngine.Object.FindObjectsOfType(typeof(ButtonClickAnimation)))
			{
				if (b.name == name && b.gameObject.activeInHierarchy && (!found || ScreenPoint(b.transform).z < ScreenPoint(found.transform).z))
					found = b.gameObject;
			}
			if (!found)
				throw new InvalidOperationException("No button \"" + name + "\" shows.");
			return found;
		}

		public static Vector3 ScreenPoint(Transform uiObject)
		{
			return ButtonClickAnimation.uiCamera.WorldToScreenPoint(uiObject.position);
		}

		public static void Tap(string buttonName)
		{
			TapAt(ScreenPoint(Button(buttonName).transform));
		}

		public static void TapAt(Vector2 point)
		{
			Host.SetMouse(point, true);
			Frame();
			Host.SetMouse(point, false);
			Frame();
		}

		/// <summary>
		/// Press at from, move to to over the given frames, release there.
		/// </summary>
		public static void Drag(Vector2 from, Vector2 to, int frames)
		{
			Host.SetMouse(from, true);
			Frame();
			for (int i = 1; i <= frames; i++)
			{
				Host.SetMouse(Vector2.Lerp(from, to, (float)i / frames), true);
				Frame();
			}
			Host.SetMouse(to, false);
			Frame();
		}

		/// <summary>
		/// One frame of a finger on a touch zone of the match's controls.
		/// </summary>
		public static void Touch(string zoneName, TouchPhase phase)
		{
			Transform zone = GameObject.Find("GameControls").transform.Find(zoneName);
			Touch touch = new Touch();
			touch.position = ScreenPoint(zone);
			touch.phase = phase;
			Host.SetTouches(touch);
			Frame();
			Host.SetTouches();
		}

		/// <summary>
		/// What a TextMesh at that path shows, or null when it does not show.
		/// </summary>
		public static string TextOf(string path)
		{
			GameObject g = GameObject.Find(path);
			return g ? g.GetComponent<TextMesh>().text : null;
		}
	}
}
