/*
 * Runs a multiplayer lobby in three phases: players vote on a game type, then vote on one of three
 * maps, then each presses Ready, and after that the chosen scene loads. Each local button action
 * updates the local count and broadcasts a Remote_ method name to every peer. Each peer's Remote_
 * handler then adds the same vote to its own count. Only the client with
 * MultiplayerLogic.hasSuperControl tallies a finished vote, breaks ties at random, and broadcasts
 * the result and the next screen on Invoke timers. numberOfPlayers is set when the screen first
 * opens, and every count is compared with it.
 */
using UnityEngine;

public class Multiplayer_Client : UIScreen 
{
	/// <summary>
	/// Connected peers plus this player, so two peers give 3. Every "all voted" and "all ready"
	/// check compares against it, so it has to be set before any vote arrives.
	/// </summary>
	int numberOfPlayers;
	public GameObject quickhelpScreen, voteGameTypeScreen, voteMapTypeScreen, playersConnectedScreen;
	
	//vote objects
	public TextMesh Race_VoteButton_Text, Race_VoteNumberText;
	int Race_numberOfVote;
	public TextMesh DeathMatch_VoteButton_Text, DeathMatch_VoteNumberText;
	int DeathMatch_numberOfVote;
	
	/// <summary>
	/// Set on the tallying client and copied to peers as text through Remote_GetGameType.
	/// </summary>
	public static int gametype; //  0 is LapRace,   2 is DeathMatch
	public TextMesh resultTextMesh;

	public TextMesh voteButtonText_Map1, voteButtonText_Map2, voteButtonText_Map3;
	public TextMesh numberOfVotesText_Map1, numberOfVotesText_Map2, numberOfVotesText_Map3;
	int votes_Map1, votes_Map2, votes_Map3;
	/// <summary>
	/// Chosen by CheckIfAllVotedThenCompute, sent to peers as text, and then used by LoadGame to
	/// pick the scene.
	/// </summary>
	int mapTheme; //1 for NewCity, 2 for GraveYard, 3 for Wild Snow	

	public GameObject mapViewGameObject;
	public Material[] mapMaterial = new Material[3];
	
	/// <summary>
	/// Static, so it keeps its value across enables. Once OnEnable has run the reset, it turns
	/// false, and later enables skip the reset until something sets it true again.
	/// </summary>
	public static bool isfreshStart = true;
	public GameObject ReadyObject;  public TextMesh PlayerConnectedHeadLine;
	public TextMesh joinedText;
	int numberOfPlayersConnected;

	void OnEnable()
	{
		if(!isfreshStart)
			return;

		ReadyObject.SetActive(false);
		isfreshStart = false;

		//hide some screens, show some
		quickhelpScreen.SetActive(true);
		voteGameTypeScreen.SetActive(true);
		voteMapTypeScreen.SetActive(false);
		playersConnectedScreen.SetActive(false);
		joinedText.text = string.Empty;
		
		//reset map-map data and the map viewer
		mapViewGameObject.transform.parent.gameObject.SetActive(false);
		numberOfPlayersConnected = 0;
		
		//reset map voting data
		DeathMatch_numberOfVote = 0;
		Race_numberOfVote = 0;
		votes_Map1 = 0; 	votes_Map2 = 0; 	votes_Map3 = 0;
		
		// Vote labels are drawn only in multiplayer, because numberOfPlayers is read from the
		// match here.
		if(MultiplayerLogic.isMultiplayer)
		{
			resultTextMesh.text = string.Empty;
			
			//all connected players + player
			numberOfPlayers = GameCenterMultiplayerBinding.getAllConnectedPlayerIds().Length + 1; //all + self
			
			SetRaceData();
			SetDeathMatchData();
			
			Set_VotesMap1();
			Set_VotesMap2();
			Set_VotesMap3();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		ButtonClickAnimation.ProcessInput(this);
	}

	#region RaceTypeVote
	void Action_HelpClose()
	{
		quickhelpScreen.SetActive(false);
	}
	void Action_VoteRace()
	{
		// The button label doubles as the "already voted" flag, so a second press sends no second
		// vote.
		if(Race_VoteButton_Text.text == "Voted")
			return;
		
		Race_VoteButton_Text.text = "Voted";
		// Hiding the opposing button leaves each player one game-type vote.
		DeathMatch_VoteButton_Text.transform.parent.gameObject.SetActive(false);
		
		Race_numberOfVote++;
		
		SetRaceData();
		
		// Peers run Remote_SendRaceVote by this name, so the string must match the method name
		// exactly.
		GameCenterMultiplayerBinding.sendMessageToAllPeers(this.name, "Remote_SendRaceVote", null, true);
		
		// The local vote may be the last one, so the tally is checked here as well as in the
		// remote handler.
		CheckIfAllPlayersVotedAndComputeResults();
	}
	
	void SetRaceData()
	{
		SetVoteText(ref Race_VoteNumberText, Race_numberOfVote);	
	}
	
	void SetVoteText( ref TextMesh t, int votes)
	{
		// For example, 1 vote with 3 players shows "1 out of 3 Votes".
		t.text = votes + " out of " + numberOfPlayers + " Votes";
		
	}
	
	/// <summary>
	/// Runs when a peer votes race. It adds one vote and rechecks the tally, just as the local
	/// action does.
	/// </summary>
	void Remote_SendRaceVote()
	{
		Race_numberOfVote++;
		SetRaceData();
		
		CheckIfAllPlayersVotedAndComputeResults();
	}

	void Action_VoteDeathMatch()
	{
		if(DeathMatch_VoteButton_Text.text == "Voted")
			return;
		
		Race_VoteButton_Text.transform.parent.gameObject.SetActive(false);
		DeathMatch_VoteButton_Text.text = "Voted";
		
		DeathMatch_numberOfVote++;
		SetDeathMatchData();
		
		GameCenterMultiplayerBinding.sendMessageToAllPeers(this.name, "Remote_SendDeathMatchVote", null, true);
		
		CheckIfAllPlayersVotedAndComputeResults();
	}

	void SetDeathMatchData()
	{
		SetVoteText(ref DeathMatch_VoteNumberText, DeathMatch_numberOfVote);	
	}
	
	void Remote_SendDeathMatchVote()
	{
		DeathMatch_numberOfVote++;
		SetDeathMatchData();
		
		CheckIfAllPlayersVotedAndComputeResults();
	}

	/// <summary>
	/// Only the client with super control decides, and the others wait for Remote_GetGameType. The
	/// two counts must sum exactly to numberOfPlayers. For example, with 3 players, race 2 against
	/// deathmatch 1 gives gametype 0, while a 1 to 1 split with 2 players is settled at random.
	/// </summary>
	void CheckIfAllPlayersVotedAndComputeResults()
	{
		if(!MultiplayerLogic.hasSuperControl)
			return;
		
		if(Race_numberOfVote + DeathMatch_numberOfVote == numberOfPlayers)
		{
			//all communication done, now tabulate result
			if(Race_numberOfVote < DeathMatch_numberOfVote)
			{
				gametype = GameType.DeathMatch; //Deathmatch
			}
			else if(Race_numberOfVote > DeathMatch_numberOfVote)
			{
				gametype = 0; //LapRace
		
			} else {
				// Random.Range(0,100) returns 0 to 99, which holds 50 even and 50 odd values, so
				// %2 gives 0 or 1 with equal chance.
				gametype = Random.Range(0,100)%2; //0 or 1
				if(gametype == 1)
					gametype = GameType.DeathMatch; //if 1, set to 2
			}
			
			// Input stays off until LoadMapVoteScreen turns it back on two seconds later.
			AIS.InputX.enabled = false;
			
			// The result goes out after one second and the map vote screen after two, so the game
			// type is shown before the screens switch.
			Invoke("SendResults", 1);	
			
			Invoke("LoadMapVoteScreen", 2.0f);
		}
		
		
	}
	
	void SendResults()
	{
		GameCenterMultiplayerBinding.sendMessageToAllPeers(this.name, "Remote_GetGameType", gametype.ToString(), true);
		
		SetResult();
	}
	
	void Remote_GetGameType(string _gameType)
	{
		// Peers receive the number as text, and int.Parse throws on anything that is not an
		// integer.
		gametype = int.Parse(_gameType);
		
		SetResult();
	}
	
	void LoadMapVoteScreen()
	{
		// Peers switch screens through Remote_LoadMapVoteScreen, which mirrors this local switch.
		GameCenterMultiplayerBinding.sendMessageToAllPeers(this.name, "Remote_LoadMapVoteScreen", null, true);
		
		AIS.InputX.enabled = true;
		
		voteMapTypeScreen.SetActive(true);
		voteGameTypeScreen.SetActive(false);
	}
	
	void Remote_LoadMapVoteScreen()
	{
		AIS.InputX.enabled = true;
		
		voteMapTypeScreen.gameObject.SetActive(true);
		voteGameTypeScreen.SetActive(false);
	}

	void SetResult()
	{
		// Any value other than GameType.DeathMatch is shown as "Mega Race".
		if(gametype == GameType.DeathMatch)
		{
			resultTextMesh.text = "Game Type ::  DeathMatch";
		} else {
			resultTextMesh.text = "Game Type ::  Mega Race";
		}
	}
	
	#endregion RaceTypeVote

	#region MapVote
	/// <summary>
	/// Marks the chosen button "Voted" and disables its collider, so it stays visible but cannot be
	/// pressed again. The other two buttons are hidden entirely, which leaves each player one map
	/// vote.
	/// </summary>
	void DeactivateAndHideOthers(TextMesh t)
	{
		//1 is Map1,, 2 is Map2,  3 is Map3
		
		if(t == voteButtonText_Map1)
		{
			voteButtonText_Map1.text = "Voted";
			Transform tParent = voteButtonText_Map1.transform.parent;
			tParent.GetComponent<Collider>().enabled = false;
		} else {
			voteButtonText_Map1.transform.parent.gameObject.SetActive(false);
		}
		
		if(t == voteButtonText_Map2)
		{
			voteButtonText_Map2.text = "Voted";
			Transform tParent = voteButtonText_Map2.transform.parent;
			tParent.GetComponent<Collider>().enabled = false;
		} else {
			voteButtonText_Map2.transform.parent.gameObject.SetActive(false);
		}
		
		if(t == voteButtonText_Map3)
		{
			voteButtonText_Map3.text = "Voted";
			Transform tParent = voteButtonText_Map3.transform.parent;
			tParent.GetComponent<Collider>().enabled = false;
		}else{
			voteButtonText_Map3.transform.parent.gameObject.SetActive(false);
		}
		
	}

	void Action_VoteMap1()
	{
		votes_Map1++;
		
		DeactivateAndHideOthers(voteButtonText_Map1);
		
		GameCenterMultiplayerBinding.sendMessageToAllPeers(this.name, "Remote_VoteMap1", null, true);
		
		Set_VotesMap1();
		
		CheckIfAllVotedThenCompute();
	}
	
	void Set_VotesMap1()
	{
		SetVoteText(ref numberOfVotesText_Map1, votes_Map1);
	}
	
	void Remote_VoteMap1()
	{
		votes_Map1++;
		Set_VotesMap1();
		
		
		CheckIfAllVotedThenCompute();
	}

	void Action_VoteMap2()
	{
		votes_Map2++;
		
		DeactivateAndHideOthers(voteButtonText_Map2);
		
		GameCenterMultiplayerBinding.sendMessageToAllPeers(this.name, "Remote_VoteMap2", null, true);
		
		Set_VotesMap2();
		
		CheckIfAllVotedThenCompute();
	}
	
	void Set_VotesMap2()
	{
		SetVoteText(ref numberOfVotesText_Map2, votes_Map2);
	}
	
	void Remote_VoteMap2()
	{
		votes_Map2++;
		Set_VotesMap2();
		CheckIfAllVotedThenCompute();
	}
	
	void Action_VoteMap3()
	{
		
		DeactivateAndHideOthers(voteButtonText_Map3);
		
		votes_Map3++;
		
		GameCenterMultiplayerBinding.sendMessageToAllPeers(this.name, "Remote_VoteMap3", null, true);
		
		Set_VotesMap3();
		
		CheckIfAllVotedThenCompute();
	}
	
	void Set_VotesMap3()
	{
		SetVoteText(ref numberOfVotesText_Map3, votes_Map3);
	}
	
	void Remote_VoteMap3()
	{
		votes_Map3++;
		Set_VotesMap3();
		
		CheckIfAllVotedThenCompute();
	}

	/// <summary>
	/// Works like the game-type tally: it runs only with super control and only once the three
	/// counts sum to numberOfPlayers.
	/// </summary>
	void CheckIfAllVotedThenCompute()
	{
		if(!MultiplayerLogic.hasSuperControl)
			return;
		
		if(votes_Map1 + votes_Map2 + votes_Map3 == numberOfPlayers)
		{
			//1 is Map1,, 2 is Map2,  3 is Map3
			
			if(votes_Map1 != votes_Map2 && votes_Map2 != votes_Map3 && votes_Map1 != votes_Map3)
			{
				if(votes_Map1 > votes_Map2)
				{
					if(votes_Map1 > votes_Map3)
					{
						mapTheme = 1;		
					}else{
						mapTheme = 3;
					}
					
					
				}
				else if(votes_Map2 > votes_Map3)
				{
					mapTheme = 2;
				} else {
					mapTheme = 3;
				}
			}
			else if(votes_Map1 == votes_Map2)
			{
				if(votes_Map1 == votes_Map3)
				{
					//map1, map2, map3
					mapTheme = Random.Range(0,100)%3 + 1;
				} else if(votes_Map1 > votes_Map3){
					//map1, map2 
					mapTheme = Random.Range(0,100)%2 + 1;
					
				}else{
					mapTheme = 3;
				}
			}
			else if(votes_Map1 == votes_Map3)
			{
				if(votes_Map1 == votes_Map2)
				{
					//map1, map2, map3
					mapTheme = Random.Range(0,100)%3 + 1;
					
				} else if(votes_Map1 > votes_Map2){
					//map1, map3 
					mapTheme = Random.Range(0,100)%2 + 1;
					
					if(mapTheme == 2)
						mapTheme = 3;
					
				}else{
					mapTheme = 2;
				}
			}
			else if(votes_Map2 == votes_Map3)
			{
				if(votes_Map2 == votes_Map1)
				{
					//map 1, map2, map3
					mapTheme = Random.Range(0,100)%3 + 1;
					
				} else if(votes_Map2 > votes_Map1){
					//map2 , map3
					mapTheme = Random.Range(0,100)%2 + 2;
					
				}else{
					mapTheme = 1;
				}
			}
			
			
			AIS.InputX.enabled = false;
			// The result goes out after two seconds and the ready screen after three.
			// SendMapResult turns input back on.
			Invoke("SendMapResult", 2.0f);
			Invoke("ShowPlayerJoinedScreen", 3.0f); 	//ready screen
		}
	}
	
	/// <summary>
	/// Called by timer on the super-control client, which forwards the same method name so peers
	/// run it too. The guard stops peers from forwarding it again.
	/// </summary>
	void ShowPlayerJoinedScreen()
	{
		//on both
		if(MultiplayerLogic.hasSuperControl) 
			GameCenterMultiplayerBinding.sendMessageToAllPeers(this.name, "ShowPlayerJoinedScreen", null, true);
			
		voteMapTypeScreen.SetActive(false);
			
		playersConnectedScreen.SetActive(true);	
			
		PlayerConnectedHeadLine.text = "Players Connected " + numberOfPlayersConnected + " out of " + numberOfPlayers;
	}
	
	void SendMapResult()
	{
		GameCenterMultiplayerBinding.sendMessageToAllPeers(this.name, "RemoteMapResult", mapTheme.ToString(), true);
		
		// Appends to the game-type line already held in resultTextMesh, so the game type has to
		// have been set first.
		resultTextMesh.text += "\nMap Theme :: " + MapNameFromIndex();
		
		AIS.InputX.enabled = true;
		
		// The Ready button appears only after mapTheme is set, so readying always follows the map
		// result.
		ReadyObject.SetActive(true);
	}
	
	/// <summary>
	/// Turns 1, 2 and 3 into display names, and any other value gives null.
	/// </summary>
	string MapNameFromIndex()
	{
		
		
		if(mapTheme == 1){
			return "Abandon Stadium";
		}else if(mapTheme == 2){
			return "Cursed City";
		}else if(mapTheme == 3){
			return "FrostBite Track";
		}
		
		return null;
		
	}
	
	void RemoteMapResult(string _map)
	{
		mapTheme = int.Parse(_map);
		
		
		resultTextMesh.text += "\nMap Theme :: " + MapNameFromIndex();
		
		AIS.InputX.enabled = true;
		
		ReadyObject.SetActive(true);
	}

	void Action_viewMap1()
	{
		// The three view actions differ only in the material index, 0 to 2 for maps 1 to 3, so
		// mapMaterial needs three entries.
		mapViewGameObject.GetComponent<Renderer>().sharedMaterial = mapMaterial[0];	
		mapViewGameObject.transform.parent.gameObject.SetActive(true);
	}
	
	void Action_viewMap2()
	{
		mapViewGameObject.GetComponent<Renderer>().sharedMaterial = mapMaterial[1];	
		mapViewGameObject.transform.parent.gameObject.SetActive(true);
	}
	
	void Action_viewMap3()
	{
		mapViewGameObject.GetComponent<Renderer>().sharedMaterial = mapMaterial[2];	
		mapViewGameObject.transform.parent.gameObject.SetActive(true);
	}
	

	void Action_MapClose()
	{
		// Hides the same parent object that the view actions show.
		mapViewGameObject.transform.parent.gameObject.SetActive(false);
	}
	#endregion MapVote


	
	#region Player_Joined_CheckReady

	void Action_QuickHelp()
	{
		quickhelpScreen.SetActive(true);
	}
	
	void Action_Ready()
	{
		// The local player is listed as "You", and peers list this player under
		// MultiplayerLogic.playerName from the broadcast.
		joinedText.text += "<color=yellow>You</color> Joined\n";
		
		numberOfPlayersConnected++;
		
		// Hiding the button stops a second press from counting this player twice.
		ReadyObject.SetActive(false);
		
		PlayerConnectedHeadLine.text = "Players Connected " + numberOfPlayersConnected + " out of " + numberOfPlayers;
		
		MultiplayerLogic.Instance.CallWhenReady();
		GameCenterMultiplayerBinding.sendMessageToAllPeers(this.name, "Remote_ImReady", MultiplayerLogic.playerName, true);
		
		CheckIfAllReady();
	}
	
	void Remote_ImReady(string playerAlias)
	{
		joinedText.text += "<color=yellow>" + playerAlias + "</color> Joined\n";
		
		numberOfPlayersConnected++;
		
		PlayerConnectedHeadLine.text = "Players Connected " + numberOfPlayersConnected + " out of " + numberOfPlayers;
		
		CheckIfAllReady();
	}
	
	/// <summary>
	/// Runs on every client, not just the one with super control. Each client loads the level on
	/// its own, two seconds after its count reaches numberOfPlayers.
	/// </summary>
	void CheckIfAllReady()
	{
		if(numberOfPlayersConnected == numberOfPlayers)
		{
			Invoke("LoadGame", 2f);
		}
	}
	
	void LoadGame()
	{
		MapSelectionScreen.mapIndex = mapTheme;
		
		// Theme 1 loads "MainGameScene", and themes 2 and 3 load "MainGameScene2" and
		// "MainGameScene3".
		if(mapTheme == 1)
		{
			LoadingScreen.LoadLevel("MainGameScene");
		} else {
			LoadingScreen.LoadLevel("MainGameScene" + mapTheme);
		}
	}
	
	
	
	
	#endregion Player_Joined_CheckReady

	void Action_Disconnect()
	{
		// Passes this screen and "Actual_Disconnect" to the dialog, so the confirm choice can call
		// back by name.
		MyDialogBox.Instance.Show("Confirm", 
			"Are you sure you want to\ndisconnect from game?",
			"Yes", "Cancel", this, "Actual_Disconnect");
	}
	
	void Actual_Disconnect()
	{
		GameCenterMultiplayerBinding.disconnectFromMatch();
		LoadingScreen.LoadLevel("JunkYard");
	}

	void Action_DialogBox_CANCEL()
	{
		MyDialogBox.Instance.CancelClicked();
	}
	void Action_DialogBox_OK()
	{
		MyDialogBox.Instance.OkayClicked();
	}


}
