// Stand-in for Unity's Application: level loading (done at the end of the frame by the builder
// the host registered for that name), opening URLs (kept in Host.OpenedURLs), screenshots (a
// plain black PNG of the screen size) and the network reachability the host sets.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>
		/// Asks for the level; it is loaded at the end of the current frame (the last request wins).
		/// </summary>
		public static void LoadLevel(string name) => Engine.requestedLevel = name;
		public static void OpenURL(string url) => Host.OpenedURLs.Add(url);

		/// <summary>
		/// Writes a Screen.width x Screen.height PNG, all black (nothing is rendered), to that path.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			Color[] black = new Color[Screen.width * Screen.height];
			Array.Fill(black, Color.black);
			File.WriteAllBytes(filename, Png.Encode(Screen.width, Screen.height, black));
		}

		public static NetworkReachability internetReachability => Host.InternetReachability;
	}
}
