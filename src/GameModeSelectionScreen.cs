/*
 * Main mode menu: on start it reads a stored rating flag and, when it is set, schedules a rating
 * prompt that appears with a one-in-five chance. Its buttons route to single player, the
 * leaderboard, logout and multiplayer. Multiplayer either offers an unlock through the shop or
 * flags the match as multiplayer and starts waiting for an opponent.
 */
using UnityEngine;
public class GameModeSelectionScreen : UIScreen {
	public static GameModeSelectionScreen Instance;
	public GameObject RequestIcon;
	
	bool doShowRateScreen = true;
    void ShowRatingScreen() {
		// Random.Range with int bounds excludes the upper bound, so ran is 0 to 4 and the prompt
		// shows on one start in five.
		int ran = Random.Range(0, 5);
		if (ran == 0)
			MyDialogBox.Instance.Show("Confirm !", "Spread to the world!!\nDo you want to rate this application?\nPress <color=cyan>'Never'</color> if you have already rated this game.","Yes", "Not now", "Never", this, "GoToRate", "NeverShowMe");
    }
	void GoToRate() {
		Constants.GoToRate();
	}
	void NeverShowMe() {
		doShowRateScreen = false;
		// Storing 0 makes LoadDoRateData read false on later starts, and Save writes the
		// preference out right away.
		EncryptedPlayerPrefs.Prefs.SetInt("DoRate", 0);
		PlayerPrefs.Save();
	}
	void LoadDoRateData() {
		int val = 0;
		// A missing key or a failed read both reset the flag to 1, so a first run or an unreadable
		// value counts as still wanting the prompt.
		if (!PlayerPrefs.HasKey("DoRate") || !EncryptedPlayerPrefs.Prefs.GetInt("DoRate", out val)) {
			EncryptedPlayerPrefs.Prefs.SetInt("DoRate", 1);
			PlayerPrefs.Save();
			val = 1;
		}
		doShowRateScreen = val == 1 ? true : false;
	}
	void Start () {
		LoadDoRateData();		
		if (doShowRateScreen)
			Invoke("ShowRatingScreen", 2);
		Instance = this;
		RequestIcon.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        ButtonClickAnimation.ProcessInput(this);	
	}

    void Action_SinglePlayer() {
        ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.SinglePlayer);
    }

    void Action_LeaderBoard() {
        LeaderBoardElementsManager.ShowLeaderBoard();
    }

    void Action_LogOut() {
        LeaderBoardElementsManager.LogOut();
    }

    void Action_DialogBox_CANCEL() {
        MyDialogBox.Instance.CancelClicked();
    }

    void Action_DialogBox_OK() {
        MyDialogBox.Instance.OkayClicked();
    }
	void Action_unlockmultiplayer()
	{
		ShopScreen.Instance.Invoke("Action_unlockmultiplayer",0);
	}
    void Action_MultiPlayer() {
		// Locked, it offers the unlock; owned, this device waits for the match and sends its id.
		if(!ShopScreen.inApp.hasMultiplayer){
			MyDialogBox.Instance.Show("Alert !!", "Do you want to unlock multiplayer?", "Yes", "NO", this, "Action_unlockmultiplayer");
			return;
		}
		MultiplayerLogic.isMultiplayer = true;
		Singleton.Instance.WaitMessageObject.SetActive(true);
		// Input is switched off before the id is sent, so the player cannot act while the wait
		// message is showing.
		AIS.InputX.enabled = false;
		MultiplayerLogic.Instance.Invoke("SendMyId", 0);
    }

}
