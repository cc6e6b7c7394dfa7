/*
 * Keeps leaderboard totals locally in encrypted prefs and reports them to the active social
 * platform once the user is signed in. Start copies the inspector board IDs into statics and
 * installs GPGSocial as Social.Active. DelayLogin then tries sign-in only when an earlier sign-in
 * was recorded (isFirstApp 999), and it schedules DelayUpload, which polls every two seconds until
 * the user is authenticated and then calls UploadScores. Game code records results through the Set
 * methods, which use the board IDs as pref keys, so Start must run before them. ShowLeaderBoard
 * either signs in or opens the board UI, depending on that stored flag.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

public class LeaderBoardElementsManager : MonoBehaviour
{

    public string leaderBoardId_MostDestructive;
    public string leaderBoardId_MostDestructiveInMultiplayer;
    public string leaderBoardId_FastestRacers;
    public string leaderBoardId_FastestRacersInMultiplayer;
    public string leaderBoardId_LeastTimeTakenToAnnihilateBoss;

    public static string _leaderBoardId_MostDestructive;
    public static string _leaderBoardId_MostDestructiveInMultiplayer;
    public static string _leaderBoardId_FastestRacers;
    public static string _leaderBoardId_FastestRacersInMultiplayer;
    public static string _leaderBoardId_LeastTimeTakenToAnnihilateBoss;

    enum GPLoginState { loggedout, loggedin };
    private GPLoginState m_loginState = GPLoginState.loggedout;

    /// <summary>
    /// Mirrors the "isFirstApp" pref: 999 after a successful sign-in, 0 after LogOut, and 0 when
    /// the key was never set, because GetInt defaults to 0.
    /// </summary>
    private static int isFirstApp;

    /// <summary>
    /// Assigned in Start; ShowLeaderBoard calls Invoke on it, so a live instance is needed before
    /// that call.
    /// </summary>
    public static LeaderBoardElementsManager Instance;

	/// <summary>
	/// Text that LeaderBoard and UploadScores append to; the shown code only adds to it.
	/// </summary>
	public static string error ;

	void OnDrawGizmos(){
	}

    void DelayUpload()
    {
        // Reschedules itself every two seconds until the user is authenticated, then uploads once
        // and stops; any exception from the upload is swallowed.
        if (Social.localUser.authenticated)
        {
            try
            {
                UploadScores();
            }
            catch { }
        }
        else
            Invoke("DelayUpload", 2f);
    }

    void Start()
    {
        Instance = this;

        isFirstApp = PlayerPrefs.GetInt("isFirstApp");

        _leaderBoardId_MostDestructive = leaderBoardId_MostDestructive;
        _leaderBoardId_MostDestructiveInMultiplayer = leaderBoardId_MostDestructiveInMultiplayer;
        _leaderBoardId_FastestRacers = leaderBoardId_FastestRacers;
        _leaderBoardId_FastestRacersInMultiplayer = leaderBoardId_FastestRacersInMultiplayer;
        _leaderBoardId_LeastTimeTakenToAnnihilateBoss = leaderBoardId_LeastTimeTakenToAnnihilateBoss;

        // Must be set before any Social call, including the authentication that DelayLogin makes
        // 1.5 seconds later.
        Social.Active = new GPGSocial();

        Invoke("DelayLogin", 1.5f);
    }

    void DelayLogin()
    {
        // Only users who signed in before are signed in automatically; first-time users sign in
        // through ShowLeaderBoard.
        if (isFirstApp == 999)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                try
                {
                    if (!(Social.localUser.authenticated))
                    {
                        Social.localUser.Authenticate(OnAuthCB);
                    }
                }
                catch { }

            }
        }
        // Scheduled whether or not sign-in was attempted, so polling continues until some later
        // sign-in succeeds.
        Invoke("DelayUpload", 2f);
    }

    public static void LogOut()
    {
        try
        {
            NerdGPG.Instance().signOut();
            // Clearing the flag makes DelayLogin skip automatic sign-in on the next launch.
            PlayerPrefs.SetInt("isFirstApp", 0);
            PlayerPrefs.Save();
        }
        catch { }
    }


    static void OnAuthCB(bool result)
    {
        Debug.Log("GPGUI: Got Login Response: " + result);
        if (result)
        {
            // Saved immediately so the next launch signs in automatically, and the static copy is
            // updated so ShowLeaderBoard sees the change at once.
            PlayerPrefs.SetInt("isFirstApp", 999);
            PlayerPrefs.Save();
            isFirstApp = 999;
        }
    }



    public static void ShowLeaderBoard()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MyDialogBox.Instance.ShowSingle("Alert !!", "Connection error!!\nIt requires internet connection to work.", "Ok", LeaderBoardElementsManager.Instance, string.Empty);
            return;
        }
        // No sign-in recorded: this press only authenticates, and a later press opens the board.
        if (isFirstApp == 0)
        {
            try
            {
                Social.localUser.Authenticate(OnAuthCB);
            }
            catch { }
        }
        else
        {
            try
            {
                if (!(Social.localUser.authenticated))
                {
                    Social.localUser.Authenticate(OnAuthCB);
                }
                else
                {
                    LeaderBoard();
                    // Authenticates again two seconds after opening the board, through the
                    // instance method SignIn.
                    Instance.Invoke("SignIn", 2f);
                }
            }
            catch { }

        }
    }

    void SignIn()
    {
        try
        {
            Social.localUser.Authenticate(OnAuthCB);
        }
        catch { }
    }

    static void LeaderBoard()
    {
        
        try
        {
            if (Social.localUser.authenticated)
            {
                string currentUserName = Social.localUser.userName.ToLower();
				error += "User :: " + currentUserName + "\n" + Social.localUser.id;
                Social.ShowLeaderboardUI();
            }
        }
        catch { }
    }

    static void OnScoreUpload(bool success)
    {
	}

    public static void UploadScores()
    {
        try
        {
            int _value = 0;
            string boardKey = string.Empty;
	
            boardKey = _leaderBoardId_MostDestructive;
			error += "Key :: \n" + _leaderBoardId_MostDestructive ;
            // Each of these three boards is reported only when GetValue finds a positive stored
            // value; a missing or zero entry is skipped.
            if(GetValue(boardKey,out _value))
            {
                error += _value + " , " + boardKey + "\n" ;
               Social.ReportScore(_value, boardKey, OnScoreUpload);
            }
            boardKey = _leaderBoardId_FastestRacers;
            if (GetValue(boardKey, out _value))
            {
                error += _value + " , " + boardKey + "\n";
                Social.ReportScore(_value, boardKey, OnScoreUpload);
            }

            boardKey = _leaderBoardId_LeastTimeTakenToAnnihilateBoss;
            if (GetValue(boardKey, out _value))
            {
                error += _value + " , " + boardKey + "\n";
                Social.ReportScore(_value, boardKey, OnScoreUpload);
            }
        }
        catch { }
    }

    public static bool GetValue(string key, out int __value)
    {
        int storedValue = 0;
        // On a successful read __value gets the stored number and the result is true only when it
        // is positive, so a stored 0 gives (0, false) and -5 gives (-5, false); a missing or
        // unreadable key gives (0, false).
        if (PlayerPrefs.HasKey(key) && EncryptedPlayerPrefs.Prefs.GetInt(key, out storedValue))
        {
            __value = storedValue;
            if (storedValue > 0)
                return true;
            return false;
        }
        else
        {
            __value = 0;
            return false;
        }
    }

    public static void SetDestructed(int _value)
    {
        string boardKey = string.Empty;
        // Multiplayer results go to separate keys; the destruction total grows by _value, so a
        // stored 40 plus 15 saves 55.
        if (MultiplayerLogic.isMultiplayer)
        {
            boardKey = _leaderBoardId_MostDestructiveInMultiplayer;
        }
        else
        {
            boardKey = _leaderBoardId_MostDestructive;
        }

        int storedValue = 0;
        // A missing or unreadable key counts as a stored total of zero.
        if (PlayerPrefs.HasKey(boardKey) && (EncryptedPlayerPrefs.Prefs.GetInt(boardKey, out storedValue)))
        {
            storedValue = storedValue;
        }
        else
        {
            storedValue = 0;
        }
        EncryptedPlayerPrefs.Prefs.SetInt(boardKey, _value + storedValue);
        EncryptedPlayerPrefs.Prefs.Save();
    }

    public static void SetFastRacers(int _rank)
    {
        string boardKey = string.Empty;
        if (MultiplayerLogic.isMultiplayer)
        {
            boardKey = _leaderBoardId_FastestRacersInMultiplayer;
        }
        else
        {
            boardKey = _leaderBoardId_FastestRacers;
        }
        int storedValue = 0;
        if (PlayerPrefs.HasKey(boardKey) && (EncryptedPlayerPrefs.Prefs.GetInt(boardKey, out storedValue)))
        {
            storedValue = storedValue;
        }
        else
        {
            storedValue = 0;
        }

        // Ranks above 3 are set to 4, so the points added are 4 minus the rank: first place adds
        // 3, second 2, third 1, and fourth or worse 0.
        if (_rank > 3)
            _rank = 4;

        EncryptedPlayerPrefs.Prefs.SetInt(boardKey, (storedValue + (4 - _rank)));
        EncryptedPlayerPrefs.Prefs.Save();
    }

    public static void SetLeatTimeBossFight(int time)
    {
        string boardKey = _leaderBoardId_LeastTimeTakenToAnnihilateBoss;
        // Starting at 99999999 means any realistic first time is lower than it and gets stored.
        int storedValue = 99999999;
        if (PlayerPrefs.HasKey(boardKey) && (EncryptedPlayerPrefs.Prefs.GetInt(boardKey, out storedValue)))
        {
            storedValue = storedValue;
        }
        else
        {
            storedValue = 99999999;
        }
        // Writes the current best back, or 99999999 when there is none, before the comparison.
        EncryptedPlayerPrefs.Prefs.SetInt(boardKey, storedValue);
        EncryptedPlayerPrefs.Prefs.Save();
        // Keeps the smaller time: with 120 stored, a time of 95 saves 95, while a time of 130
        // leaves 120.
        if (time < storedValue)
        {
            EncryptedPlayerPrefs.Prefs.SetInt(boardKey, time);
            EncryptedPlayerPrefs.Prefs.Save();
        }
    }



	
}
