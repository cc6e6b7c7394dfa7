// The tests' common start: a fresh engine, its own prefs file, the game's statics as a new run of
// the game has them, and the levels registered. Tests run one at a time: the engine is global.
using System;
using System.IO;
using StartProgram;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");

	protected GameTest()
	{
		Host.Reset();
		Host.EchoLog = false;
		Host.SetPrefsFile(prefsFile);
		Levels.Register();
		AIS.InputX.enabled = true;
		Constants.isSoundOn = true;
		Multiplayer_Client.gametype = 0;
		MapSelectionScreen.mapIndex = 0;
		MultiplayerLogic.isLoadedFromJunkyard = false;
		GameOverSCreen.isGameOver = false;
		PowersForPlayerOnly.isBoostActive = false;
		GameCenterMultiplayerBinding.connectedPlayerIds.Clear();
		GameCenterMultiplayerBinding.sentMessages.Clear();
		GPGSocial.SignOut();
		GPGSocial.reportedScores.Clear();
		GPGSocial.leaderboardShown = 0;
		InAppBilling.AnswerPaidForTest(false);
		ShopScreen.inApp = new InAppBilling();
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
	}

	/// <summary>
	/// The menu and garage level, run until its screens have started.
	/// </summary>
	protected void StartJunkYard()
	{
		Application.LoadLevel("JunkYard");
		Device.Frame();
		Device.Run(1.5f);
	}

	/// <summary>
	/// From the menu: a game type of the single-player screen and a map, into the match until the
	/// cars have been sent CustomStart.
	/// </summary>
	protected void StartMatch(string gameTypeButton, int map)
	{
		StartJunkYard();
		Device.Tap(gameTypeButton);
		Device.Tap("map" + map);
		Assert.True(Device.RunUntilLevel(Levels.MatchLevels[map - 1], 1));
		Device.Run(6);
	}

	protected static void NoExceptions()
	{
		Assert.True(Host.Exceptions.Count == 0, Host.Exceptions.Count == 0 ? "" : Host.Exceptions[0].ToString());
	}
}
