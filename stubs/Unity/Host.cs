// Stand-in for what runs Unity scripts from outside: the player loop (frames), the editor (the
// gizmo pass), the device (input, screen, network, pausing) and the scenes (level builders).
// The start program and the tests drive the game through this class and read back what the game
// did (log, exceptions, opened URLs, clips played).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static List<string> Log { get; } = new List<string>();
		public static List<Exception> Exceptions { get; } = new List<Exception>();
		public static List<AudioClip> ClipsPlayedAtPoint { get; } = new List<AudioClip>();
		public static List<string> OpenedURLs { get; } = new List<string>();

		/// <summary>Log lines also go to the console.</summary>
		public static bool EchoLog { get; set; } = true;

		/// <summary>What Application.internetReachability answers.</summary>
		public static NetworkReachability InternetReachability { get; set; }

		/// <summary>
		/// A fresh engine: every object destroyed at once (kept ones too), nothing pending, time,
		/// input, screen, shader globals, audio and logs as at start; the random seed 1 (the
		/// program's start seeds from the clock); the prefs read again from their file. Registered
		/// levels stay.
		/// </summary>
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			Screen.width = 1280;
			Screen.height = 720;
			Random.InitState(1);
			Application.loadedLevelName = "";
			OpenedURLs.Clear();
			InternetReachability = NetworkReachability.NotReachable;
			Shader.ClearGlobals();
			RenderTexture.active = null;
			AudioListener.volume = 1f;
			ClipsPlayedAtPoint.Clear();
			Log.Clear();
			Exceptions.Clear();
			PlayerPrefs.Load();
		}

		/// <summary>
		/// The builder that Application.LoadLevel(name) runs, after the old level's objects are gone.
		/// </summary>
		public static void RegisterLevel(string name, Action build) => Engine.levels[name] = build;

		/// <summary>One frame of deltaTime seconds (before Time.timeScale).</summary>
		public static void Frame(float deltaTime)
		{
			Input.BeginFrame();
			Time.Advance(deltaTime);
			Engine.RunFrame();
		}

		/// <summary>
		/// Frames of deltaTime until at least seconds of frame time (not scaled) have passed.
		/// </summary>
		public static void Run(float seconds, float deltaTime)
		{
			if (deltaTime <= 0)
				throw new ArgumentException("deltaTime must be above 0.", "deltaTime");
			// A hair of tolerance, so that 1.5 s of 0.02 s frames is 75 frames despite float rounding.
			int frames = (int)Math.Ceiling((double)seconds / deltaTime - 1e-4);
			for (int i = 0; i < frames; i++)
				Frame(deltaTime);
		}

		/// <summary>
		/// The editor's gizmo pass: OnDrawGizmos on every script that has it, on every object,
		/// inactive objects and disabled scripts included.
		/// </summary>
		public static void DrawGizmos()
		{
			foreach (Component c in Engine.components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed)
				{
					MethodInfo m = Engine.FindMethod(c.GetType(), "OnDrawGizmos", null);
					if (m != null)
						Engine.Call(c, m);
				}
			}
		}

		/// <summary>
		/// The app goes to the background (true) or comes back (false): OnApplicationPause(paused)
		/// on every script of every active object.
		/// </summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (Component c in Engine.components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed && c.gameObject.activeInHierarchy)
				{
					MethodInfo m = Engine.FindMethod(c.GetType(), "OnApplicationPause", typeof(bool));
					if (m != null)
						Engine.Call(c, m, paused);
				}
			}
		}

		/// <summary>The pointer (mouse or first finger) at position, with button 0 held or not.</summary>
		public static void SetMouse(Vector2 position, bool held)
		{
			Input.mousePosition = new Vector3(position.x, position.y, 0);
			Input.mouseHeld = held;
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held)
				Input.keysHeld.Add(key);
			else
				Input.keysHeld.Remove(key);
		}

		/// <summary>The fingers on the screen from now on (none when called without any).</summary>
		public static void SetTouches(params Touch[] touches) => Input.touchList = touches == null ? new Touch[0] : (Touch[])touches.Clone();

		public static void SetAcceleration(Vector3 value) => Input.acceleration = value;

		/// <summary>
		/// PlayerPrefs use that file from now on, read at once (a missing file means no values).
		/// </summary>
		public static void SetPrefsFile(string path) => PlayerPrefs.UseFile(path);
	}
}
