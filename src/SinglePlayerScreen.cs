using UnityEngine;

/// <summary>
/// Single player: pick Race, Death Match or Boss Fight, which sets the game type and the computer
/// cars, then choose the map.
/// </summary>
public class SinglePlayerScreen : UIScreen
{
	/// <summary>
	/// The grid, RaceUI and the two teams count six cars: the player and five computer cars.
	/// </summary>
	public int numberOfComputerCars = 5;
	public int bossCarIndex = 9;
	public int bossArmor = 9;

	void Update()
	{
		ButtonClickAnimation.ProcessInput(this);
	}

	void Action_Race()
	{
		StartWithComputerCars(0);
	}

	void Action_DeathMatch()
	{
		StartWithComputerCars(GameType.DeathMatch);
	}

	void Action_BossFight()
	{
		Multiplayer_Client.gametype = 3;
		MultiplayerLogic.NPCList.Clear();
		MultiplayerLogic.NPCList.Add(new Cardata(bossCarIndex, bossArmor));
		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.MapSelectionScreen);
	}

	void StartWithComputerCars(int gameType)
	{
		Multiplayer_Client.gametype = gameType;
		MultiplayerLogic.NPCList.Clear();
		for (int i = 0; i < numberOfComputerCars; i++)
		{
			// Ids are unique per match, as the match's dictionaries need.
			MultiplayerLogic.NPCList.Add(new Cardata(Random.Range(0, 10), MultiplayerLogic.currentPlayerId + "_theaicarsonly_" + i, 1));
		}
		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.MapSelectionScreen);
	}

	void Action_Garage()
	{
		ScreenManager.Instance.LoadGarage();
	}

	void Action_GoBack()
	{
		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.GameMode);
	}
}
