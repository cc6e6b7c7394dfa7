/*
 * Shows the end-of-match results once per match. Show rewards by race rank, while ShowForDeathRace
 * and ShowForBossFight take a given prize and a win flag. Each entry point checks the static
 * isGameOver guard, centres the Home button in multiplayer, records leaderboard stats, then adds
 * collected plus earned coins to the saved total. It then starts a timed chain,
 * CalculatePrizeMoney then CalculateCollected then CalculateTotalMoney, that reveals each figure
 * two seconds apart with a sound.
 */
using UnityEngine;

public class GameOverSCreen : MonoBehaviour {
	
	/// <summary>
	/// Static, so it is shared across instances; while it is true, every Show entry point returns
	/// at once.
	/// </summary>
	public static bool isGameOver = false;
	
	public GameObject ReplayBtn;
	public GameObject HomeBtn;
	
	public AudioClip Sound_shotGun;
	public AudioClip Sound_rifle;
	
	public RaceUI raceUI;
	
	public TextMesh dataText;
	
	int totalCoins = 0;
	public TextMesh collectCoinsText;
	public TextMesh earnedCoinsText;
	public TextMesh totalEarnesCoinsText;
	
	public GameObject Trophies;
	
	void SetReplayHome () {
		if(MultiplayerLogic.isMultiplayer)
		{
			// Moves Home to the midpoint between the two buttons, for example Replay at x -2 and
			// Home at x 2 puts Home at 0, then hides Replay.
			float middle = (ReplayBtn.transform.position.x + HomeBtn.transform.position.x )/2f;
			
			Vector3 mainPos = HomeBtn.transform.position;
			mainPos.x = middle;
			HomeBtn.transform.position = mainPos;
			ReplayBtn.SetActive(false);
		}
	}
	
	void HideSelf () {
		ResetData();
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Rank 1 gives 1000, rank 2 gives 500 and rank 3 gives 300; any other rank, including 0 or a
	/// negative, gives 50.
	/// </summary>
	int CoinsFromRank (int rnk) {
		if (rnk == 1)
			return 1000;
		else if (rnk == 2)
			return 500;
		else if (rnk == 3)
			return 300;
		return 50;
	}
	
	void Show () {
		if(isGameOver)
			return;
		SetReplayHome();
		isGameOver = true;
		gameObject.SetActive(true);
		//set no of car defeated for all
		LeaderBoardElementsManager.SetFastRacers(raceUI.dmgRenderer.Rank);
		LeaderBoardElementsManager.SetDestructed(AssignAllInGameStart.nummberOfCarsDestroyed);
		
		CoinsManager.NumberOfCoinsEarned = CoinsFromRank(raceUI.dmgRenderer.Rank);
		// For example, 120 collected coins at rank 2 earn 500, so 620 is added to Coins and saved
		// before any figure is revealed.
		totalCoins = CoinsManager.NumberOfCoinsCollected + CoinsManager.NumberOfCoinsEarned;
		CoinsManager.Coins += totalCoins;
		CoinsManager.SaveCoins();
		// Each step of the chain schedules the next two seconds later, so earned appears at 2 s,
		// collected at 4 s and the total at 6 s.
		Invoke("CalculatePrizeMoney", 2f);
	}
	/// <summary>
	/// Shows for death race.
	/// </summary>
	/// <param name="prizeCoins">Prize money.</param>
	/// <param name="won">Won the match or not (true / false).</param>
	public void ShowForDeathRace (int prizeCoins, bool won) {
		if(isGameOver)
			return;
		SetReplayHome();
		isGameOver = true;
		gameObject.SetActive(true);
		print("Numnber Of Cars Destroyed :: "+AssignAllInGameStart.nummberOfCarsDestroyed);
		//set no of car defeated for all
		AssignAllInGameStart.Instance.mainCarCntrol.enabled = false;
		LeaderBoardElementsManager.SetDestructed(AssignAllInGameStart.nummberOfCarsDestroyed);
		
		CoinsManager.NumberOfCoinsEarned = prizeCoins;
		totalCoins = CoinsManager.NumberOfCoinsCollected + CoinsManager.NumberOfCoinsEarned;
		
		CoinsManager.Coins += totalCoins;
		CoinsManager.SaveCoins();
		
		// Trophies are shown only on a win and hidden on a loss.
		Trophies.SetActive(won);
		if (won)
			dataText.text = "Your\nTeam Won!!\nChampions!!";
		else
			dataText.text = "Your\nTeam Lost!!\nTry Hard!!";
		Invoke("CalculatePrizeMoney", 2f);
	}
	
	public void ShowForBossFight (int prizeCoins, bool won) {
		if(isGameOver)
			return;
		SetReplayHome();
		isGameOver = true;
		gameObject.SetActive(true);
		//if boss swtich off cars controles
		AssignAllInGameStart.Instance.mainCarCntrol.enabled = false;
		
		print("Numnber Of Cars Destroyed :: "+AssignAllInGameStart.nummberOfCarsDestroyed);
		//set no of car defeated for all
		LeaderBoardElementsManager.SetDestructed(1);
		
		CoinsManager.NumberOfCoinsEarned = prizeCoins;
		totalCoins = CoinsManager.NumberOfCoinsCollected + CoinsManager.NumberOfCoinsEarned;
		
		CoinsManager.Coins += totalCoins;
		CoinsManager.SaveCoins();
		
		Trophies.SetActive(won);
		if (won)
			dataText.text = "You destroyed\nBoss\nChampion!!";
		else
			dataText.text = "Time Out!!\nYou lose!";
		Invoke("CalculatePrizeMoney", 2f);
	}
	
	
	void CalculatePrizeMoney () {
		if (Constants.isSoundOn) {
			AudioSource.PlayClipAtPoint(Sound_shotGun, Vector3.zero);
		}
		
		earnedCoinsText.text = CoinsManager.NumberOfCoinsEarned.ToString();
		Invoke("CalculateCollected", 2f);
	}
	
	void CalculateCollected () {
		if (Constants.isSoundOn) {
			AudioSource.PlayClipAtPoint(Sound_shotGun, Vector3.zero);
		}
				
		collectCoinsText.text = CoinsManager.NumberOfCoinsCollected.ToString();
		Invoke("CalculateTotalMoney", 2f);
	}
	
	void CalculateTotalMoney () {		
		if (Constants.isSoundOn) {
			AudioSource.PlayClipAtPoint(Sound_rifle, Vector3.zero);
		}
		
		// totalCoins was set by whichever Show method ran, so this shows the same sum that was
		// added to Coins.
		totalEarnesCoinsText.text = totalCoins.ToString();
	}
	
	/// <summary>
	/// Clears the per-match counters so the next match starts from zero; HideSelf calls it before
	/// deactivating the screen.
	/// </summary>
	public static void ResetData () {
		CoinsManager.NumberOfCoinsCollected = 0;
		CoinsManager.NumberOfCoinsEarned = 0;
	}
	
	// Update is called once per frame
	void Update () {
		ButtonClickAnimation.ProcessInput(this);
	}
	
	void Action_Home () {
		LoadingScreen.LoadLevel("JunkYard");		
	}
	
	void Action_Replay () {
		// Reloads the current scene by name, restarting the same mode and map.
		LoadingScreen.LoadLevel(Application.loadedLevelName);
	}			
}
