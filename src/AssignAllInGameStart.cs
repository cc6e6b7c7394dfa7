/*
 * Sets up a match scene. Start resets shared counters and UI, shows a black loader camera for two
 * seconds, and 0.1 seconds later Create builds every car from MultiplayerLogic's data: the local
 * car first, then the NPC list, then the MP list. Each car has its prefab's NPC parts swapped for
 * the right controller and shooter, its weapons split into primary and secondary, its stats scaled
 * by upgrade levels, and its ID recorded in two lookup tables. Cars take spawn slots and layers in
 * build order, and five seconds later InitAfter123 starts them and sets isGameReady. During play,
 * SomeCarDestroyedBySome updates scores, coins and a kill feed that hides itself after six
 * seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class AssignAllInGameStart : MonoBehaviour {

	#region UIManipulation_KillInfo
	/// <summary>
	/// Kill feed panel. Its position when loaded is kept as the on-screen spot, and hiding moves it
	/// far above that spot instead of deactivating it.
	/// </summary>
	Transform KillInfo;
	TextMesh KillInfo_Text;
	Transform BG_KillInfo;
	string Message_KillInfo;
	int NumberOfMessage_KillInfo;
	Vector3 IdealPos_KillInfo;
	
	/// <summary>
	/// Must run before Show__KillInfo, because it caches the panel, its background and its text; it
	/// leaves the feed hidden with an empty buffer.
	/// </summary>
	void Load_KillInfo()
	{
		KillInfo = GameObject.Find ("KillInfo").transform;
		IdealPos_KillInfo = KillInfo.position;
		
		BG_KillInfo = KillInfo.FindChild ("Bg");
		KillInfo_Text = KillInfo.FindChild ("MessageText").GetComponent<TextMesh> ();
		
		Hide_KillInfo();
	}
	
	/// <summary>
	/// Clears the stored lines and the count so the next message starts a fresh list. Moving the
	/// panel to y=10000 takes it off screen while it stays active.
	/// </summary>
	void Hide_KillInfo()
	{
		Message_KillInfo = string.Empty;
		NumberOfMessage_KillInfo = 0;
		KillInfo.position = Vector3.up * 10000;
		
	}
	
	/// <summary>
	/// Each call appends a line and restarts the six-second hide timer. Kills that come within six
	/// seconds of each other pile up, and they all vanish together six seconds after the last one.
	/// </summary>
	public void Show__KillInfo(string msg)
	{
		KillInfo.position = IdealPos_KillInfo;
		CancelInvoke("Hide_KillInfo");
		NumberOfMessage_KillInfo++;
		Message_KillInfo += (msg) + "\n";
		KillInfo_Text.text = Message_KillInfo;
		
		// The background's y scale grows linearly with the line count, so three messages make it
		// three times as tall as one.
		BG_KillInfo.localScale=new Vector3(1.0f,0.77608520f*NumberOfMessage_KillInfo,1.0f);
		
		Invoke("Hide_KillInfo",6f);
		
	}
	
	
	
	#endregion

	/// <summary>
	/// Static flag that LoaderInit clears and InitAfter123 sets once every car has received
	/// CustomStart.
	/// </summary>
	public static bool isGameReady=false;

	/// <summary>
	/// On resume, unless the game is over or there is no pause screen, restores the audio volume
	/// from the sound setting and opens the pause screen.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if (!paused && !GameOverSCreen.isGameOver && PauseScreen.Instance)
		{
			AudioListener.volume = Constants.isSoundOn ? 1 : 0;
			PauseScreen.Instance.Show();
		}
	}


	#region MPMessageDisplay

	/// <summary>
	/// Central banner. Start detaches its parent from the hierarchy and records its position, which
	/// ShowMessage restores.
	/// </summary>
	public TextMesh MessageText;
	public Transform Message;
	Vector3 MessageIdealPos;

	/// <summary>
	/// Hides the banner by moving it to y=1000 rather than by disabling it.
	/// </summary>
	public void HideMessageText ()
	{
		MessageText.text = string.Empty;
		Message.position = new Vector3 (0.0f, 1000.0f, 0.0f);
	}
	
	public void ShowMessage(string __message)
	{
		Message.position = MessageIdealPos;
		MessageText.text = __message;
	}

	#endregion

	[HideInInspector]
	public GameObject ArrowToR;



	#region StartLoader
	Camera loaderCam;
	public GameObject AllWeapons;
	/// <summary>
	/// Creates a temporary camera at depth 50 that clears to black and renders only layer 18, then
	/// schedules its removal after two seconds. The weapon root found by name is detached from its
	/// parent first.
	/// </summary>
	void LoaderInit ()
	{
		isGameReady=false;
		AllWeapons = GameObject.Find ("-All_Guns");
		AllWeapons.transform.parent = null;
		
		loaderCam = new GameObject("CameraLoader").AddComponent<Camera>();
		loaderCam.cullingMask = (1 << 18);
		loaderCam.depth = 50;
		loaderCam.backgroundColor = Color.black;
		loaderCam.clearFlags = CameraClearFlags.SolidColor;
		
		Invoke ("LoaderDestroy", 2.0f);
	}
	/// <summary>
	/// The loaderCam check makes any later call do nothing. After the camera is removed, unused
	/// assets are unloaded and the "Be Ready" banner appears.
	/// </summary>
	void LoaderDestroy()
	{
		if (loaderCam) {
			Destroy (loaderCam.gameObject);
			Resources.UnloadUnusedAssets ();

			ShowMessage("<color=red>Be Ready</color>\nGame Will Begin!!");
		}
	}
	#endregion

	#region DestroyEl
	[HideInInspector]
	public BossFightUI bossFightUI;
	public CarControllerv2 mainCarCntrol;
	Transform mainCarTransform;

	public int ScoreOfMainPlayer;
	public int ScoreOfOpponent;

	public DeathMatchUI deadMatchUI;

	[HideInInspector]
	public GameObject WrongWay;

	/// <summary>
	/// Counts the cars destroyed by the local car in this match; Start resets it.
	/// </summary>
	public static int nummberOfCarsDestroyed;

	/// <summary>
	/// In deathmatch, a kill between different layers scores for the killer's side. A kill within
	/// one layer scores for the other side: a main-layer car destroying a main-layer car raises
	/// ScoreOfOpponent. Both cars must be keys in CarTransformToPlayerName, or the dictionary
	/// lookup throws.
	/// </summary>
	public void SomeCarDestroyedBySome(Transform byCar,GameObject to)
	{

		if(Multiplayer_Client.gametype==GameType.DeathMatch)
		{
			GameObject destroyingGameObject=byCar.gameObject;
			if(destroyingGameObject.layer!=to.layer)
			{
				if(destroyingGameObject.layer==DeathMatchUI.mainPlayerLayer)
				{
					ScoreOfMainPlayer++;
					// Only the local car itself earns the coin bonus and the banner. Other cars on
					// the main layer add to the team score only.
					if(mainCarTransform==byCar)
					{
						CoinsManager.NumberOfCoinsCollected+=500;
						ShowMessage("Destruction Bonus!!\n500 Coins");
						Invoke("HideMessageText",4.0f);
						nummberOfCarsDestroyed++;
					}
				}
				else
				{
					ScoreOfOpponent++;
				}
				string player1=CarTransformToPlayerName[byCar];
				string player2=CarTransformToPlayerName[to.transform];
				Show__KillInfo("<color=green>"+player1+" destroyed "+player2+"</color>");

				deadMatchUI.SetScoreText();
			}
			else
			{

				if(destroyingGameObject.layer==DeathMatchUI.mainPlayerLayer)
				{
					ScoreOfOpponent++;
				}
				else
				{
					ScoreOfMainPlayer++;
				}

				string player1=CarTransformToPlayerName[byCar];
				string player2=CarTransformToPlayerName[to.transform];
				// In a teamkill line, a killer named "you" in any letter case is shown as "Me".
				Show__KillInfo("<color=red>"+((player1.ToLower() =="you")?"Me":player1)+" teamkills "+player2+"</color>");

				deadMatchUI.SetScoreText();

			}
		}
		else
		{
			// Outside deathmatch, only kills by the local car count, each one giving 500 coins.
			if(mainCarTransform==byCar)
			{
				CoinsManager.NumberOfCoinsCollected+=500;
				ShowMessage("Destruction Bonus!!\n500 Coins");
				Invoke("HideMessageText",4.0f);
				nummberOfCarsDestroyed++;
				
				string player1=CarTransformToPlayerName[byCar];
				string player2=CarTransformToPlayerName[to.transform];
			}
		}
	}
	#endregion

	/// <summary>
	/// Start sets this. BossFightUI and DeathMatchUI register themselves through it and read scores
	/// from it.
	/// </summary>
	public static AssignAllInGameStart Instance;

	public GameObject _RaceUI;


	/// <summary>
	/// Runs five seconds after Create. It sends CustomStart to each built car, starts the boss
	/// timer when gametype is 3, and empties ListOfCars before flagging the game ready.
	/// </summary>
	void InitAfter123()
	{



		foreach(GameObject o in ListOfCars)
		{
			print("Activating : "+o.name);
			o.SendMessage("CustomStart");
		}

		if (Multiplayer_Client.gametype == 3) {

			bossFightUI.StartTimeAndGame ();

				}

		ListOfCars.Clear();
		isGameReady=true;
	}

	/// <summary>
	/// Requests the JunkYard scene unless the match was loaded from there, and the rest of Start
	/// still runs after that request. Car creation is deferred by 0.1 seconds.
	/// </summary>
	void Start()
	{

		if (!MultiplayerLogic.isLoadedFromJunkyard) {
			LoadingScreen.LoadLevel("JunkYard");
		}
		
		Load_KillInfo ();

		Instance = null;
		Instance = this;

		// WrongWay and ArrowToR must exist in the scene by these names, and both start inactive.
		WrongWay = GameObject.Find ("WrongWay");
		WrongWay.SetActive (false);
		ArrowToR = GameObject.Find ("ArrowToR");
		ArrowToR.SetActive (false);
		
		GameOverSCreen.isGameOver = false;
	
		// The banner's parent is the object that gets moved; its position here becomes
		// MessageIdealPos.
		Message = MessageText.transform.parent;
		Message.parent=null;
		GameObject.Find("_UICamera").transform.parent=null;
		MessageIdealPos = Message.position;
		
		nummberOfCarsDestroyed = 0;
		
		
		CoinsManager.NumberOfCoinsCollected = 0;
		CoinsManager.NumberOfCoinsEarned = 0;

		LoaderInit ();

	

		// The banner stays hidden until LoaderDestroy shows it.
		HideMessageText ();



		// With gametype 0, the race UI is turned on and activated.
		if (Multiplayer_Client.gametype == 0) {
			_RaceUI.SetActive(true);
			_RaceUI.SendMessage("Activate");
		}

		Invoke ("Create", 0.1f);
	}
	#region Individual_Player_Retriever

	/// <summary>
	/// Maps a car's transform to the name used in kill-feed lines; SomeCarDestroyedBySome reads it.
	/// </summary>
	public Dictionary < Transform,string> CarTransformToPlayerName = new Dictionary<Transform, string> ();

	/// <summary>
	/// IdtoTransform and TransformToID are filled together as each car is built, keyed by its
	/// Cardata ID. Dictionary.Add throws on a repeated ID or transform.
	/// </summary>
	public Dictionary< string ,Transform> IdtoTransform = new Dictionary< string ,Transform>(); 
	public Dictionary<  Transform,string> TransformToID = new Dictionary<  Transform ,string>();
	private ID_CheckSum[] idToCheckSums = new ID_CheckSum[6];
	
	/// <summary>
	/// Build order decides each car's spawn slot and team: the local car is index 0, then come the
	/// NPCs, then the MP players.
	/// </summary>
	public List<GameObject> ListOfCars= new List<GameObject>();
	
	public List<DamageRenderer> allPlayerDamageRenderer = new List<DamageRenderer> ();
	
	/// <summary>
	/// Spawn points indexed by build order, one per car.
	/// </summary>
	public Vector3[] PossibleLocation=new Vector3[6];
	#endregion
	
	#region Create
	/// <summary>
	/// allPlayerDamageRenderer is refilled by AssignTeam, and DeathMatchUI.DelayStart later takes
	/// it over.
	/// </summary>
	void Create ()
	{
		allPlayerDamageRenderer.Clear ();

		ListOfCars.Clear ();


		DecodeMainPlayer();

		DecodeNPCPlayers ();

		DecodeMPPlayers ();

		int counter = 0;
		foreach (GameObject o in ListOfCars) {
			o.transform.position = PossibleLocation [counter];
			AssignTeam (counter, o);
			
			o.SetActive (true);

			counter++;
		}

		// With gametype 3, the car at index 1 starts 20 units further along world forward. That
		// car is the first NPC whenever the NPC list is not empty.
		if (Multiplayer_Client.gametype == 3) {
					
			ListOfCars[1].transform.position += Vector3.forward *20;

				}


		Invoke ("InitAfter123", 5.0f);
		
		// Rest is activated right away, before the cars receive CustomStart.
		EnableRest ();
	}
	
	/// <summary>
	/// Outside deathmatch every car goes on layer 9. In deathmatch, build slots 0 to 2 take layer 9
	/// and the rest take layer 17, so counter 4 gives teamId 5 and layer 17. The layer of the car
	/// that has CarControllerv2 becomes DeathMatchUI.mainPlayerLayer.
	/// </summary>
	void AssignTeam (int counter,GameObject o)
	{

		if (Multiplayer_Client.gametype != GameType.DeathMatch) {
						o.layer = 9;
		} else {

			allPlayerDamageRenderer.Add(o.GetComponent<DamageRenderer>());

			int teamId = counter + 1;
			if (teamId <= 3) {
							o.layer = 9;
			} else {
							o.layer = 17;
			}

			if (o.GetComponent<CarControllerv2>()) {
					DeathMatchUI.mainPlayerLayer = o.layer;
			}
		}
	}


	public GameObject[] CarPrefabs;

	public GameObject Rest;

	void EnableRest()
	{
		Rest.SetActive (true);
	}

	public GameObject MainCar;



	/// <summary>
	/// Turns a prefab set up for an NPC into the local player's car. The NPC controller's carBody
	/// moves to a new, disabled CarControllerv2, and the NPC controller and shooter are replaced by
	/// a MainPlayerShooter.
	/// </summary>
	void DecodeMainPlayer ()
	{
		print ("Decoding Main");
		Cardata mainCar = MultiplayerLogic.currentPlayerCarData;
		
		GameObject replica=CarPrefabs [mainCar.CarIndex];
		
		// Prefabs whose name contains "_10" get a farther and higher follow camera.
		if(replica.name.Contains("_10"))
		{
			smtFollow.distance=18.8f;
			smtFollow.height=8.8f;
		}
		
		GameObject go=Instantiate(replica,replica.transform.position,replica.transform.rotation) as GameObject;
		
		mainCarTransform=go.transform;
		
		CarControllerv2NPC npccntrl = go.GetComponent<CarControllerv2NPC> ();

		go.tag = "Player";
		CarControllerv2 mainCntrol = go.AddComponent<CarControllerv2>();
		mainCntrol.enabled=false;
		mainCntrol.carBody = npccntrl.carBody;
		mainCntrol.carIdIfMultiplayer = mainCar.ID;

		mainCarCntrol = mainCntrol;

		Destroy (npccntrl);
		Destroy (go.GetComponent<NPCShooter> ());
		MainPlayerShooter mainplayershooter=go.AddComponent <MainPlayerShooter>();
		
		go.name=replica.name;
		
		// Weapons are reparented to the car body and split by WeaponType, with anything not
		// Primary counted as secondary. A null result leaves the shooter's weapon arrays
		// untouched.
		WeaponController[] my_Weapon = WeaponsScreen.GetAndAllocateMyWeaponsFromWeaponData (mainCar.weaponData,go.transform);

		if (my_Weapon != null) {
			List<WeaponController> primary = new List<WeaponController> ();
			List<WeaponController> secandary = new List<WeaponController> ();
			foreach(WeaponController wc in my_Weapon)
			{
				wc.transform.parent=mainCntrol.carBody.transform;
				
				if(wc.WeaponType==WeaponController.weaponType.Primary)
				{
					primary.Add(wc);
				}
				else
				{
					secandary.Add(wc);
				}
			}
			
			mainplayershooter.primaryWeapons=primary.ToArray();
			mainplayershooter.secondaryWeapons=secandary.ToArray();
			
			primary.Clear();
			secandary.Clear();
		}
		 
		DamageRenderer d_r = go.GetComponent<DamageRenderer> ();
		
		d_r.isMP = false;
		d_r.isMainPlayer = true;
		d_r.mainCarCntrl=mainCntrol;
		d_r.MyName = mainCar.playerName;
		d_r.carIdIfMultiplayer=mainCar.ID;
		
		EachCarProperty eachCarProp=go.GetComponent<EachCarProperty>();
		
		// An upgrade level n multiplies health, handling and acceleration by n+1 and sets the ammo
		// caps to (n+1)*10. For example, Armor 2 triples MaxHealth and PrimaryAmmo 2 gives a cap
		// of 30.
		d_r.MaxHealth=eachCarProp.MaxHealth*(mainCar.Armor+1);
		
		eachCarProp.minHandling*=(mainCar.Handling+1);
		eachCarProp.minAcceleration*=(mainCar.Engine+1);
		
		eachCarProp.maxPrimaryAmmo=(mainCar.PrimaryAmmo+1)*10;
		eachCarProp.maxSecondaryAmmo=(mainCar.SecondaryAmmo+1)*10;
		
		// Renamed "Car" so that BossFightUI.FindCar can locate it with GameObject.Find.
		go.name = "Car";
		
		ListOfCars.Add(go);
		
		print("Main :: "+mainCar.ID);
		IdtoTransform.Add(mainCar.ID,go.transform);
		TransformToID.Add(go.transform,mainCar.ID);
		
		// The main camera follows this car. A SmoothLookAt aimed at it is added to the follow
		// camera but left disabled.
		GameObject.Find("_(3)CameraMain").GetComponent<SmoothFollow>().target=go.transform;
		
		smtlookAt =smtFollow.gameObject.AddComponent<SmoothLookAt>();
		smtlookAt.target=mainCarTransform;
		smtlookAt.enabled=false;
	}
	
	public SmoothFollow smtFollow;
	[HideInInspector]
	public SmoothLookAt smtlookAt;
	/// <summary>
	/// For each NPC entry, the prefab's NPC controller is replaced by a fresh, disabled one that
	/// keeps the same carBody, and its shooter by a new NPCShooter. The DamageRenderer is pointed
	/// at the new controller.
	/// </summary>
	void DecodeNPCPlayers ()
	{
		print ("Decoding NPC");
		Cardata[] NPCCars = MultiplayerLogic.NPCList.ToArray();



		foreach (Cardata NPCCar in NPCCars) {
			
			GameObject replica=CarPrefabs[NPCCar.CarIndex];
			
			GameObject go=Instantiate(replica,replica.transform.position,replica.transform.rotation) as GameObject;

			CarControllerv2NPC npccntrl = go.GetComponent<CarControllerv2NPC> ();

			GameObject body=npccntrl.carBody;
			Destroy(npccntrl);



			CarControllerv2NPC npcCntrol = go.AddComponent<CarControllerv2NPC>();
			npcCntrol.enabled=false;
			npcCntrol.carIdIfMultiplayer=NPCCar.ID;
			npcCntrol.carBody = body;

			Destroy (go.GetComponent<NPCShooter> ());
			NPCShooter NpcShooter = go.AddComponent <NPCShooter>();




			DamageRenderer d_r = go.GetComponent<DamageRenderer> ();
			d_r.isMP=false;
			d_r.isMainPlayer = false;
			d_r.carCntrol = npcCntrol;
			d_r.MyName = NPCCar.playerName;
			d_r.carIdIfMultiplayer=NPCCar.ID;
			
			EachCarProperty eachCarProp=go.GetComponent<EachCarProperty>();
			
			d_r.MaxHealth=eachCarProp.MaxHealth*(NPCCar.Armor+1);
			
			eachCarProp.minHandling*=(NPCCar.Handling+1);
			eachCarProp.minAcceleration*=(NPCCar.Engine+1);
			
			eachCarProp.maxPrimaryAmmo=(NPCCar.PrimaryAmmo+1)*10;
			eachCarProp.maxSecondaryAmmo=(NPCCar.SecondaryAmmo+1)*10;

			// With gametype 3, each NPC overwrites bossDamageRenderer, so the last NPC in the list
			// becomes the boss. This relies on BossFightUI having registered itself beforehand.
			if (Multiplayer_Client.gametype == 3) {

					bossFightUI.bossDamageRenderer=d_r;

			}
			go.name = replica.name;
			
			WeaponController[] my_Weapon = WeaponsScreen.GetAndAllocateMyWeaponsFromWeaponData (NPCCar.weaponData,go.transform);
			
			if (my_Weapon != null) {
			List<WeaponController> primary = new List<WeaponController> ();
			List<WeaponController> secandary = new List<WeaponController> ();
			foreach(WeaponController wc in my_Weapon)
			{
				wc.transform.parent=npcCntrol.carBody.transform;
				
				if(wc.WeaponType==WeaponController.weaponType.Primary)
				{
					primary.Add(wc);
				}
				else
				{
					secandary.Add(wc);
				}
			}
			
			NpcShooter.primaryWeapons=primary.ToArray();
			NpcShooter.secondaryWeapons=secandary.ToArray();
			
			primary.Clear();
			secandary.Clear();
		}

			// The object's name becomes the car ID, replacing the prefab name set above.
			go.name = NPCCar.ID;

			ListOfCars.Add(go);

			print("NPC :: "+NPCCar.ID);
			IdtoTransform.Add(NPCCar.ID,go.transform);
			TransformToID.Add(go.transform,NPCCar.ID);
			
		}
	}

	/// <summary>
	/// Each remote player's car gets a disabled CarControllerv2MM and a MainPlayerShooterMM in
	/// place of the NPC parts. Its DamageRenderer is marked isMP and linked to the new controller.
	/// </summary>
	void DecodeMPPlayers ()
	{
		print ("Decoding MP players");
		Cardata[] MPCars = MultiplayerLogic.MPList.ToArray();



		foreach (Cardata MPCar in MPCars) {
			
			GameObject replica=CarPrefabs[MPCar.CarIndex];
			
			GameObject go=Instantiate(replica,replica.transform.position,replica.transform.rotation) as GameObject;

			CarControllerv2NPC npccntrl = go.GetComponent<CarControllerv2NPC> ();

			CarControllerv2MM mmCntrol = go.AddComponent<CarControllerv2MM>();
			mmCntrol.enabled=false;

			mmCntrol.carBody = npccntrl.carBody;
			mmCntrol.carIdIfMultiplayer = MPCar.ID;

			Destroy (npccntrl);
			Destroy (go.GetComponent<NPCShooter> ());
			MainPlayerShooterMM mmShooter = go.AddComponent <MainPlayerShooterMM>();
			go.name = replica.name;

			WeaponController[] my_Weapon = WeaponsScreen.GetAndAllocateMyWeaponsFromWeaponData (MPCar.weaponData,go.transform);

			if (my_Weapon != null) {
			List<WeaponController> primary = new List<WeaponController> ();
			List<WeaponController> secandary = new List<WeaponController> ();
			foreach(WeaponController wc in my_Weapon)
			{
				wc.transform.parent=mmCntrol.carBody.transform;
				
				if(wc.WeaponType==WeaponController.weaponType.Primary)
				{
					primary.Add(wc);
				}
				else
				{
					secandary.Add(wc);
				}
			}
			
			mmShooter.primaryWeapons=primary.ToArray();
			mmShooter.secondaryWeapons=secandary.ToArray();
			
			primary.Clear();
			secandary.Clear();
		}


			DamageRenderer d_r = go.GetComponent<DamageRenderer> ();
			d_r.isMP = true;
			d_r.isMainPlayer = false;
			d_r.myCntrl = mmCntrol;
			d_r.carIdIfMultiplayer = MPCar.ID;
			d_r.MyName = MPCar.playerName;
			
			EachCarProperty eachCarProp=go.GetComponent<EachCarProperty>();
			
			d_r.MaxHealth=eachCarProp.MaxHealth*(MPCar.Armor+1);
			
			eachCarProp.minHandling*=(MPCar.Handling+1);
			eachCarProp.minAcceleration*=(MPCar.Engine+1);
			
			eachCarProp.maxPrimaryAmmo=(MPCar.PrimaryAmmo+1)*10;
			eachCarProp.maxSecondaryAmmo=(MPCar.SecondaryAmmo+1)*10;

			go.name = MPCar.ID;

			ListOfCars.Add(go);
			
			print("MM :: "+go.name);
			IdtoTransform.Add(MPCar.ID,go.transform);
			TransformToID.Add(go.transform,MPCar.ID);

		}
	}
	
	#endregion


}
