/*
 * Holds static session state for a race and exchanges ids and car data with peers through
 * GameCenterMultiplayerBinding messages. Start resets the lists, builds this device's id and loads
 * the last saved car or a default one. Peers broadcast their ids; once GetOpponentsId has one for
 * every connected player, FindSuperControl runs two seconds later. The device whose id number is
 * not below any opponent's builds the computer cars for all players and sends them out.
 * GenerateNPCAndMultiplayerLists then splits that list on each device.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class MultiplayerLogic : MonoBehaviour
{
	/// <summary>
	/// Static fields outlive scene loads; ResetMPLists clears the list-related ones.
	/// </summary>
	public static bool isMultiplayer;
	public static MultiplayerLogic Instance;
	public static string currentPlayerId;
	public static string currentPlayerActualID;
	public static Cardata currentPlayerCarData;
    public static bool hasSuperControl;
	public static int NumberOfPlayers;

	public static bool CanSelect;
	public static bool Ready;
	public static int PlayerNumberRegistered;

    private int carIndex;
	public static int GC_Failed;
	
	public static string playerName = "You";
	// all remote players list
	public static Dictionary<string, string> opponentPlayerIds = new Dictionary<string, string>();
	/// <summary>
	/// MPList holds cars driven by other devices, and NPCList holds the computer cars this device
	/// drives.
	/// </summary>
	public static List<Cardata> MPList = new List<Cardata>();
	public static List<Cardata> NPCList = new List<Cardata>();
	public TextAsset defaultCarData;
	public static bool isLoadedFromJunkyard = false;
	public static Dictionary<string,int> NumberOfWeapons_Used = new Dictionary<string, int>();
	
	private void CreateMyIds()
	{
		print("My Id :: " + currentPlayerId);
	}

	private void CreateMyIdsSinglePlayer()
	{		
		// GetOpponentsId keeps the text before the first '$' of an id as its dictionary value.
		currentPlayerId = "PrileTec$" + MultiplayerRapidTool.Instance.GetBigIdForDevice;	
		currentPlayerActualID = currentPlayerId;
		print("My Id :: " + currentPlayerId);
	}
	
	private void SendMyId()
	{
		print("Sendinf My ID : " + currentPlayerId);
		GameCenterMultiplayerBinding.sendMessageToAllPeers(name,"GetOpponentsId",currentPlayerId,true);
	}
	
	private void GetOpponentsId(string id)
	{
		print("Got remote Id : " + id);
		// Repeated sends are ignored, so the same peer cannot inflate the count.
		if(opponentPlayerIds.ContainsKey(id))
		{
			print("--- Id " + id + " already exist...");
			return;	
		}
		opponentPlayerIds.Add(id, id.Split('$')[0]);
		print("Added :: " + id);

		if(opponentPlayerIds.Count >0 )
		{
			// Scheduled when the opponent count matches the connected players; with two connected
			// peers that happens on the second distinct id.
			if(opponentPlayerIds.Count  == GameCenterMultiplayerBinding.getAllConnectedPlayerIds().Length)
			{
				Invoke("FindSuperControl", 2);
			}
		}
	}

	/// <summary>
	/// Runs on every device. A device whose number is below any opponent's returns early, leaving
	/// generation to the top device.
	/// </summary>
	private void FindSuperControl()
	{
	    NumberOfPlayers = opponentPlayerIds.Count + 1;
	
	    AIS.InputX.enabled = true;
		Singleton.Instance.WaitMessageObject.SetActive(false);
		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.MultiplayerClient);
		foreach(KeyValuePair<string, string> kps in opponentPlayerIds)
		{
			if(MultiplayerRapidTool.Instance.GetNumberEquivalent(currentPlayerId) < MultiplayerRapidTool.Instance.GetNumberEquivalent(kps.Key))
			{
				hasSuperControl = false;
				return;
			}
		}

		print(" I have Super Control Man!! ");
		hasSuperControl = true;

	    // Races hold six cars, so three players get three computer cars. Seven or more players
	    // give a negative count, and no cars are added.
	    int NumberOfNppCars = 6 - (opponentPlayerIds.Count + 1);
        print("Number Of NPC Players To Be Added :: " + NumberOfNppCars);
	    int[] allIds = new int[opponentPlayerIds.Count + 1 ];
        int cnt = 0;
        // Deals the computer cars round-robin across players, with slot 0 for this device and the
        // rest in dictionary order. For example, three cars over two players give {2,1}.
        for (int i = 0; i < NumberOfNppCars; ++i)
	    {
	        ++allIds[cnt];
	        ++cnt;
	        if (cnt == allIds.Length)
	        {
	            cnt = 0;
	        }
	    }

        CarDataEnvelope theNPCAndOtherMultiplayerCarDatas = new CarDataEnvelope();

        int j = 0;
	    for (int i = 0; i < allIds[j]; ++i)
	    {
	        // Random.Range with int bounds returns 0..9.
	        Cardata cd = new Cardata(UnityEngine.Random.Range(0, 10));
	        // Each id is the owner's id, the tag and a per-owner index starting at 0.
	        cd.ID = currentPlayerId + "_theaicarsonly_" + (i);
            cd.playerName = AIPlayerNames.getRandomAIName;
	        theNPCAndOtherMultiplayerCarDatas._cardatas.Add(cd);
	    }
        j = 1;

	    foreach (KeyValuePair<string, string> kps in opponentPlayerIds)
	    {
	        string _Id = kps.Key;
            for (int i = 0; i < allIds[j]; ++i)
	        {
	            Cardata cd = new Cardata(UnityEngine.Random.Range(0, 10));
                cd.ID = _Id + "_theaicarsonly_" + (i);
                cd.playerName = AIPlayerNames.getRandomAIName;
                theNPCAndOtherMultiplayerCarDatas._cardatas.Add(cd);
	        }
	        j++;
	    }
        print("Number Of NPC Added :: " + theNPCAndOtherMultiplayerCarDatas._cardatas.Count);

        string dataInString = theNPCAndOtherMultiplayerCarDatas.ToStringFormat();
	    // The list is applied here and sent to all peers, so every device splits the same data.
	    GenerateNPCAndMultiplayerLists(dataInString);
	    GameCenterMultiplayerBinding.sendMessageToAllPeers(name, "GenerateNPCAndMultiplayerLists", dataInString, true);

	}

	/// <summary>
	/// Appends without clearing; Start's ResetMPLists empties the lists. An id without the tag
	/// makes Substring throw, because IndexOf returns -1.
	/// </summary>
	private void GenerateNPCAndMultiplayerLists(string data)
	{
		CarDataEnvelope cenv =  CarDataEnvelope.StringToObject(data);
		foreach(var o in cenv._cardatas)
        {
            string id = o.ID;
            // A computer car's id starts with its owner's id; the cars of this device go to the
            // NPC list, every other car to the multiplayer list.
            string actualId = id.Substring(0, id.IndexOf("_theaicarsonly_"));
            print("Other : " + id);
            // currentPlayerActualID equals currentPlayerId, as set in CreateMyIdsSinglePlayer.
            if (actualId != currentPlayerActualID)
			{
				MPList.Add(o);	
			}else
			{
                NPCList.Add(o);
			}
        }

        // we can select now
        CanSelect = true;

        print("NPC Count :: " + NPCList.Count);
        print("MPP Count :: " + MPList.Count);
        print(currentPlayerActualID + " :- NPC and MM Player create, received and Set ");
	}

	private void AddMPPlayer(string data)
	{
		// Receives a peer's car data sent by CallWhenReady.
		MPList.Add(new Cardata(data));
	}
	
	private void RemoteLoadGame()
	{
		Application.LoadLevel("MainGameScene");
	}

    private void ResetMPLists()
    {
        MPList.Clear();
        NPCList.Clear();
        opponentPlayerIds.Clear();
        CanSelect = false;
        PlayerNumberRegistered = 0;
        NumberOfPlayers = 0;
        Ready = false;
        Multiplayer_Client.isfreshStart = true;
    }
	
	public void CallWhenReady()
	{
        // Stamps this device's id on its car before sending it, so peers can tell whose it is.
        currentPlayerCarData.ID = currentPlayerId;
		string mycarDataInstring = currentPlayerCarData.ToStringFormat();
		print("mycarDataInstring :: " + mycarDataInstring);
		GameCenterMultiplayerBinding.sendMessageToAllPeers(name,"AddMPPlayer", mycarDataInstring,true);
		GameObject.Find("Garage").SetActive(false);
	}

    /// <summary>
    /// Instance is set before the 0.5 s wait, but currentPlayerCarData stays unset until the wait
    /// ends.
    /// </summary>
    IEnumerator Start()
	{
        ResetMPLists();
		isLoadedFromJunkyard = true;
		isMultiplayer = false;
        CreateMyIdsSinglePlayer();
		Instance = this;
		yield return new WaitForSeconds(0.5f);
		
		string playerData;
		bool exist = true;
		// Both the encrypted store and PlayerPrefs must hold "LastCar"; otherwise the default text
		// asset is used.
		if(! EncryptedPlayerPrefs.Prefs.GetString("LastCar", out playerData ) || ! PlayerPrefs.HasKey("LastCar"))
		{
			playerData = defaultCarData.text;
			exist = false;
		}
 
		currentPlayerCarData = new Cardata (playerData);
		currentPlayerCarData.playerName = playerName;
		
		print(currentPlayerCarData.ToStringFormat());

		CarSelectionScreen.IndexOfCar = currentPlayerCarData.CarIndex;
		// set the player car data now
		if(! exist)
			WeaponsScreen.SaveWeaponsDataForCarWithWeaponsData(currentPlayerCarData.weaponData, currentPlayerCarData.CarIndex);
	}
}
