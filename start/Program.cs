// The start: plays Unity's part. It begins where the game begins (the intro, then JunkYard), taps
// the real buttons to pick single player, Race and map 1, runs the race at a fixed frame time for a
// fixed span of game time, and prints what a player would see.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StartProgram
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Host.EchoLog = Array.IndexOf(args, "--log") >= 0;
			Levels.Register();

			Application.LoadLevel(Levels.Intro);
			Device.Frame();
			Console.WriteLine("Intro: the cut-scene plays.");
			if (!Device.RunUntilLevel("JunkYard", 60))
				return Fail("the intro never reached JunkYard");
			Device.Run(1);
			Console.WriteLine("Menu: coins " + CoinsManager.Coins + "; the player taps Race, then map 1.");
			Device.Tap("Race");
			Device.Tap("map1");
			if (!Device.RunUntilLevel("MainGameScene", 5))
				return Fail("map 1 never loaded");
			Console.WriteLine("Match on map " + MapSelectionScreen.mapIndex + ":");

			string[] shown = { "Message/MessageText", "KillInfo/MessageText", "_RaceUI/RaceUIOnly/Lap", "_RaceUI/RaceUIOnly/Rank", "GameOver/Data", "GameOver/Total" };
			Dictionary<string, string> last = new Dictionary<string, string>();
			for (float t = 0; t < 120; t += Device.FrameTime)
			{
				// A player who sees the reset hint taps Reset.
				if (GameObject.Find("ArrowToR"))
					Device.Touch("Reset", TouchPhase.Ended);
				else
					Device.Frame();
				foreach (string path in shown)
				{
					string text = Device.TextOf(path);
					string before;
					last.TryGetValue(path, out before);
					if (!string.IsNullOrEmpty(text) && text != before)
						Console.WriteLine(string.Format("  {0,6:0.0} s  {1}", Time.time, text.Replace("\n", " ")));
					last[path] = text;
				}
			}
			Console.WriteLine("Rank list:");
			for (int i = 1; i <= 6; i++)
				Console.WriteLine("  " + Device.TextOf("_RaceUI/RaceUIOnly/RankList" + i));
			Console.WriteLine("Coins: " + CoinsManager.Coins + " (collected in this match " + CoinsManager.NumberOfCoinsCollected + ")");
			if (Host.Exceptions.Count > 0)
				return Fail(Host.Exceptions.Count + " exception(s), the first: " + Host.Exceptions[0]);
			return 0;
		}

		static int Fail(string why)
		{
			Console.WriteLine("Stopped: " + why);
			return 1;
		}
	}
}
