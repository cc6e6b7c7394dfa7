// The "JunkYard" level: the menu screens, the dialog, the garage with its cars and weapons.
using UnityEngine;
using static StartProgram.SceneKit;

namespace StartProgram
{
	public static partial class Levels
	{
		/// <summary>
		/// Every garage car stands at this point, and the garage camera is placed from it and aimed
		/// at it, so moving it moves the whole garage view.
		/// </summary>
		public static readonly Vector3 GarageCarSpot = new Vector3(-8.683902f, 0.9327521f, 22.8024f);

		static void BuildJunkYard()
		{
			Begin();
			// ButtonClickAnimation.ProcessInput plays ClickSoundHolder.Instance on each press
			// while sound is on, so every menu tap in this level needs this holder.
			ClickSoundHolder click = Root("ClickSoundHolder", Vector3.zero).AddComponent<ClickSoundHolder>();
			click.btnClickSound = Clip("ButtonClick");
			// Outside a match, taps are raycast from ButtonClickAnimation.uiCamera, which is
			// looked up by the name "_UICamera" when first needed; Device.ScreenPoint projects
			// buttons through the same camera.
			UICamera();
			Root("TimeSpeedManager", Vector3.zero).AddComponent<TimeSpeedManager>();
			Root("AdvertisementManager", Vector3.zero).AddComponent<AdvertisementManager>();

			GameObject backdrop = Root("MenuBackdropCamera", new Vector3(0, 10, -30));
			backdrop.AddComponent<Camera>();
			backdrop.AddComponent<OtherMapCameraAnimation>();

			GameObject uiCommons = UIRoot("UICommons");
			Show(Child(uiCommons, "Background", new Vector3(0, 0, 5)), "MenuBackground");
			CoinsManager coins = UIRoot("CoinsManager").AddComponent<CoinsManager>();
			coins.coinsText = Text(coins.gameObject, "CoinsText", new Vector3(7, 4.5f, 0));

			// The garage: twelve cars, one shown at a time.
			GameObject garage = Root("Garage", Vector3.zero);
			// The name "AICar_" + (i + 1) is the prefix UpgradeBuyer builds from
			// CarSelectionScreen.IndexOfCar + 1, so index 2 keeps its upgrades under "AICar_3...".
			// costOfCar rises by 1500 a car: the first car costs 0, the second 1500, the twelfth
			// 16500.
			GameObject[] garageCars = new GameObject[12];
			for (int i = 0; i < garageCars.Length; i++)
			{
				GameObject car = Child(garage, "AICar_" + (i + 1), GarageCarSpot, false);
				// The camera stands at z -14 from the spot, so turning the car 180 degrees about y
				// points its front toward the camera.
				car.transform.eulerAngles = new Vector3(0, 180, 0);
				Show(Child(car, "Body", Vector3.zero), "CarBody");
				car.AddComponent<EachCarProperty>().costOfCar = 1500 * i;
				garageCars[i] = car;
			}
			// The weapon lists, the weapon screen and AllocateWeaponsOnStartOfAllCars all look up
			// weapons by name under this object.
			GameObject allGuns = BuildAllGuns();
			// Its Start gathers the bounds of every listed weapon and, one second later, mounts
			// each garage car's saved loadout, so allCars must hold all twelve cars.
			Root("AllocateWeapons", Vector3.zero).AddComponent<AllocateWeaponsOnStartOfAllCars>().allCars = garageCars;

			// The garage camera is the dummy that a drag turns round the car; the view camera eases
			// after it.
			GameObject junkYardCameraObject = Root("JunkYardCamera", GarageCarSpot + new Vector3(4, 2, -14));
			junkYardCameraObject.tag = "MainCamera";
			// The screens place this camera by local pose, relative to the rig it sits on.
			junkYardCameraObject.transform.parent = Root("GarageCameraRig", new Vector3(-8, 1.5f, 27)).transform;
			// Setting a parent keeps the world pose, so the camera stays at GarageCarSpot + (4, 2,
			// -14), about (-4.68, 2.93, 8.80), and this LookAt aims it at the car in world space.
			junkYardCameraObject.transform.LookAt(GarageCarSpot);
			Camera junkYardCamera = junkYardCameraObject.AddComponent<Camera>();
			// This camera does not render; it carries the pose that swipes turn, and
			// GarageViewCamera draws the scene.
			junkYardCamera.enabled = false;
			CarSelectionSwipe swipe = junkYardCameraObject.AddComponent<CarSelectionSwipe>();
			swipe.MainCameraTranform = junkYardCameraObject.transform;
			// AllocateWeaponsOnStartOfAllCars.GetWeaponAt searches the children of CurrentCar, so
			// it has to begin on a real garage car.
			swipe.CurrentCar = garageCars[0].transform;
			swipe.swipeConstrains = new SwipeConstrain[] {
				new SwipeConstrain { range1 = 300, range2 = 340 },
				new SwipeConstrain { range1 = 20, range2 = 60 },
				new SwipeConstrain { range1 = 120, range2 = 160 } };
			// Starting the view camera on the dummy's position means the first frames do not ease
			// in from elsewhere.
			GameObject view = Root("GarageViewCamera", junkYardCameraObject.transform.position);
			view.AddComponent<Camera>();
			FollowDummyCarSelection follow = view.AddComponent<FollowDummyCarSelection>();
			follow.Dummy = junkYardCameraObject.transform;
			follow.MovementSpeed = 2;
			follow.RotationSpeed = 2;

			ScreenManager manager = Root("ScreenManager", Vector3.zero).AddComponent<ScreenManager>();
			manager.carSelectionSwipe = swipe;
			manager.JunkYardCamera = junkYardCamera;
			manager.UICommons = uiCommons;
			manager.screens = new UIScreen[] {
				GameModeScreen(), SinglePlayerScreen(), CarSelectionScreen(garageCars), UpgradeScreen(),
				WeaponsScreen(allGuns), MultiplayerClientScreen(), MapSelectionScreen() };

			// UpgradeBuyer.Buy reports missing coins through MyDialogBox.Instance, so the dialog
			// has to be built in this level.
			Dialog();
			GameObject logic = Root("MultiplayerLogic", Vector3.zero);
			logic.AddComponent<MultiplayerRapidTool>();
			// AllocateWeaponsOnStartOfAllCars waits 1 s before mounting, which lets
			// MultiplayerLogic save the default car's weapons after 0.5 s on a first run.
			logic.AddComponent<MultiplayerLogic>().defaultCarData = DataFile("DefaultCarData.txt");
			Singleton singleton = Root("Singleton", Vector3.zero).AddComponent<Singleton>();
			singleton.WaitMessageObject = Child(singleton.gameObject, "WaitMessage", Vector3.zero, false);
			Root("ShopScreen", Vector3.zero).AddComponent<ShopScreen>();
			LeaderBoardElementsManager boards = Root("LeaderBoardElementsManager", Vector3.zero).AddComponent<LeaderBoardElementsManager>();
			boards.leaderBoardId_MostDestructive = "MostDestructive";
			boards.leaderBoardId_MostDestructiveInMultiplayer = "MostDestructiveInMultiplayer";
			boards.leaderBoardId_FastestRacers = "FastestRacers";
			boards.leaderBoardId_FastestRacersInMultiplayer = "FastestRacersInMultiplayer";
			boards.leaderBoardId_LeastTimeTakenToAnnihilateBoss = "LeastTimeTakenToAnnihilateBoss";
			End();
		}

		/// <summary>
		/// Each button name becomes the method ProcessInput calls as "Action_" + name. The call
		/// uses DontRequireReceiver, so a name with no matching method does nothing when tapped.
		/// Slot(i) gives the buttons their places in list order.
		/// </summary>
		static GameObject Screen(string name, params string[] buttons)
		{
			GameObject screen = UIRoot(name, false);
			for (int i = 0; i < buttons.Length; i++)
				Button(screen, buttons[i], Slot(i));
			return screen;
		}

		static UIScreen GameModeScreen()
		{
			GameObject screen = Screen("GameModeScreen", "SinglePlayer", "MultiPlayer", "LeaderBoard", "LogOut");
			GameModeSelectionScreen s = screen.AddComponent<GameModeSelectionScreen>();
			s.RequestIcon = Child(screen, "RequestIcon", new Vector3(0, -2, 0));
			return s;
		}

		static UIScreen SinglePlayerScreen()
		{
			// These names reach SinglePlayerScreen's Action_Race, Action_DeathMatch,
			// Action_BossFight, Action_Garage and Action_GoBack.
			return Screen("SinglePlayerScreen", "Race", "DeathMatch", "BossFight", "Garage", "GoBack").AddComponent<SinglePlayerScreen>();
		}

		static UIScreen MapSelectionScreen()
		{
			return Screen("MapSelectionScreen", "map1", "map2", "map3", "GoBack").AddComponent<MapSelectionScreen>();
		}

		static UIScreen CarSelectionScreen(GameObject[] garageCars)
		{
			GameObject screen = Screen("CarSelectionScreen", "Previous", "Next", "GoBack", "Weapons", "Upgrade", "BuySelectedCar");
			CarSelectionScreen s = screen.AddComponent<CarSelectionScreen>();
			s.AllCars = garageCars;
			// The buttons are found again by the names given to Screen above. Renaming one there
			// makes Find return null, and reading .gameObject from it then throws.
			s.PrevNext = new GameObject[] { screen.transform.Find("Previous").gameObject, screen.transform.Find("Next").gameObject };
			s.DoneButton = screen.transform.Find("GoBack").gameObject;
			s.WeaponsButton = screen.transform.Find("Weapons").gameObject;
			s.UpgradeButton = screen.transform.Find("Upgrade").gameObject;
			s.BuyCarButton = screen.transform.Find("BuySelectedCar").gameObject;
			s.carNameTextMesh = Text(screen, "CarName", new Vector3(0, -2, 0));
			s.costOfCarText = Text(screen, "CarCost", new Vector3(0, -3, 0));
			return s;
		}

		static UIScreen UpgradeScreen()
		{
			// The position in this array makes the key: i = 2 gives "_EachProperty3_Armor", and on
			// the third car the level is stored as "AICar_3_EachProperty3_Armor".
			string[] properties = { "Engine", "Handling", "Armor", "PrimaryAmmo", "SecondaryAmmo" };
			GameObject screen = Screen("UpgradeScreen", "GoBack");
			CarUprade s = screen.AddComponent<CarUprade>();
			MonoBehaviour[] buyers = new MonoBehaviour[properties.Length];
			for (int i = 0; i < properties.Length; i++)
			{
				// The buy buttons start at slot 5, so they do not land on GoBack in slot 0.
				GameObject button = Button(screen, "Buy_" + properties[i], Slot(5 + i));
				UpgradeBuyer buyer = button.AddComponent<UpgradeBuyer>();
				buyer.propertyKey = "_EachProperty" + (i + 1) + "_" + properties[i];
				buyer.levelText = Text(button, "Level", new Vector3(0, -0.6f, 0));
				buyers[i] = buyer;
			}
			// These fields are filled by index, so reordering the properties array would hand each
			// field another property's buyer.
			s.Buy_Engine = buyers[0];
			s.Buy_Handling = buyers[1];
			s.Buy_Armor = buyers[2];
			s.PrimaryAmmo = buyers[3];
			s.SecondaryAmmo = buyers[4];
			return s;
		}

		static UIScreen WeaponsScreen(GameObject allGuns)
		{
			GameObject screen = UIRoot("WeaponsScreen", false);
			// The two lists come first on the screen's object: they pick their weapon before the
			// screen shows the unit counters.
			WeaponsSelectionLogic primary = screen.AddComponent<WeaponsSelectionLogic>();
			WeaponsSelectionLogic secondary = screen.AddComponent<WeaponsSelectionLogic>();
			WeaponsScreen s = screen.AddComponent<WeaponsScreen>();

			GameObject others = Child(screen, "Controls", Vector3.zero);
			// WeaponList finds the Prev and Next buttons here by group + "GroupPrev" and group +
			// "GroupNext", so these names and the Controls name must stay in step with it.
			string[] buttons = { "PrimaryGroupPrev", "PrimaryGroup", "PrimaryGroupNext", "Buyprimary", "GoBack",
				"SecondaryGroupPrev", "SecondaryGroup", "SecondaryGroupNext", "Buysecondary", "GoQuickHelp" };
			for (int i = 0; i < buttons.Length; i++)
				Button(others, buttons[i], Slot(i));
			s.CancelAddWeapon_Other = others;
			s.RemoveWeapon_Other = others;
			s.All_Guns = allGuns;

			s._quickHelp = Child(screen, "QuickHelp", Vector3.zero, false);
			Button(s._quickHelp, "CloseQuickHelp", new Vector3(0, -2.5f, -0.5f));

			GameObject removeButton = Child(screen, "RemoveWeapon", new Vector3(6, -2.5f, 0));
			removeButton.transform.localScale = new Vector3(2, 1, 1);
			Show(removeButton, "Button");
			// This button is built by hand rather than with Button, but carrying
			// ButtonClickAnimation is enough for a tap on it to send Action_RemoveWeapon.
			removeButton.AddComponent<ButtonClickAnimation>();
			s.removeWeaponBtn = removeButton.transform;

			s.RemoveWeaponSubScreen = Child(screen, "RemoveWeaponSubScreen", Vector3.zero, false);
			RemoveWeapnSubScreen sub = s.RemoveWeaponSubScreen.AddComponent<RemoveWeapnSubScreen>();
			sub.delegateScreen = s;
			sub.CancelButtonMethodName = "RemoveWeaponSubScreen_Cancel";
			sub.DeleteButtonMethodName = "RemoveWeaponSubScreen_Remove";
			Button(s.RemoveWeaponSubScreen, "Cancel", new Vector3(-3, -2.5f, -0.5f));
			Button(s.RemoveWeaponSubScreen, "Remove", new Vector3(3, -2.5f, -0.5f));

			// Index 0 is the primary counter and 1 the secondary; their rows, 0.8 and -0.7, match
			// the name and cost texts WeaponList puts beside them.
			s.primarySecondaryExtraWeapon = new TextMesh[] {
				Text(screen, "PrimaryUnits", new Vector3(-3, 0.8f, 0)), Text(screen, "SecondaryUnits", new Vector3(-3, -0.7f, 0)) };
			s.primaryWpnSelcnLogic = primary;
			s.secondaryWpnSelcnLogic = secondary;
			// This has to run after the Controls buttons exist, because WeaponList reads them
			// through transform.Find.
			WeaponList(primary, allGuns, AllWeaponsName.listOfPrimaryWeaponsName, screen, "Primary", new Vector3(30, 2, -20));
			WeaponList(secondary, allGuns, AllWeaponsName.listOfSecondaryWeaponsName, screen, "Secondary", new Vector3(34, 2, -20));

			// Placed far below the scene, the marker is the template that WeaponsScreen receives
			// as MarkerPrefab.
			GameObject marker = Root("Marker", new Vector3(0, -10000, 0));
			Show(marker, "Marker");
			marker.AddComponent<WeaponPosMarkerColorManager>();
			s.MarkerPrefab = marker;
			return s;
		}

		static void WeaponList(WeaponsSelectionLogic list, GameObject allGuns, string[] names, GameObject screen, string group, Vector3 showAt)
		{
			list.weapnList = new GameObject[names.Length];
			// weapnList follows the order of the name list. A name with no weapon under allGuns
			// makes Find return null and throws.
			for (int i = 0; i < names.Length; i++)
				list.weapnList[i] = allGuns.transform.Find(names[i]).gameObject;
			list.idealPosition = Root(group + "WeaponSpot", showAt).transform;
			// Only "Primary" takes the upper row at 0.8; any other group name falls to -0.7.
			list.weaponNameText = Text(screen, group + "WeaponName", new Vector3(3, group == "Primary" ? 0.8f : -0.7f, 0));
			list.weaponCostText = Text(screen, group + "WeaponCost", new Vector3(6, group == "Primary" ? 0.8f : -0.7f, 0));
			Transform controls = screen.transform.Find("Controls");
			list.PrevNext = new GameObject[] { controls.Find(group + "GroupPrev").gameObject, controls.Find(group + "GroupNext").gameObject };
		}

		static UIScreen MultiplayerClientScreen()
		{
			GameObject screen = UIRoot("MultiplayerClientScreen", false);
			Multiplayer_Client s = screen.AddComponent<Multiplayer_Client>();
			s.quickhelpScreen = Child(screen, "QuickHelp", Vector3.zero);
			Button(s.quickhelpScreen, "HelpClose", new Vector3(0, -2.5f, -0.5f));
			Button(screen, "QuickHelp", Slot(4));
			Button(screen, "Disconnect", Slot(9));

			s.voteGameTypeScreen = Child(screen, "VoteGameType", Vector3.zero);
			// Each vote button gets a Label text starting as "Vote", and the screen keeps that
			// label and the vote-count text beside it.
			s.Race_VoteButton_Text = Text(Button(s.voteGameTypeScreen, "VoteRace", Slot(0)), "Label", Vector3.zero, "Vote");
			s.DeathMatch_VoteButton_Text = Text(Button(s.voteGameTypeScreen, "VoteDeathMatch", Slot(1)), "Label", Vector3.zero, "Vote");
			s.Race_VoteNumberText = Text(s.voteGameTypeScreen, "RaceVotes", Slot(5));
			s.DeathMatch_VoteNumberText = Text(s.voteGameTypeScreen, "DeathMatchVotes", Slot(6));

			s.voteMapTypeScreen = Child(screen, "VoteMap", Vector3.zero, false);
			s.voteButtonText_Map1 = Text(Button(s.voteMapTypeScreen, "VoteMap1", Slot(0)), "Label", Vector3.zero, "Vote");
			s.voteButtonText_Map2 = Text(Button(s.voteMapTypeScreen, "VoteMap2", Slot(1)), "Label", Vector3.zero, "Vote");
			s.voteButtonText_Map3 = Text(Button(s.voteMapTypeScreen, "VoteMap3", Slot(2)), "Label", Vector3.zero, "Vote");
			s.numberOfVotesText_Map1 = Text(s.voteMapTypeScreen, "Map1Votes", Slot(10));
			s.numberOfVotesText_Map2 = Text(s.voteMapTypeScreen, "Map2Votes", Slot(11));
			s.numberOfVotesText_Map3 = Text(s.voteMapTypeScreen, "Map3Votes", Slot(12));
			Button(s.voteMapTypeScreen, "viewMap1", Slot(5));
			Button(s.voteMapTypeScreen, "viewMap2", Slot(6));
			Button(s.voteMapTypeScreen, "viewMap3", Slot(7));
			GameObject mapView = Child(screen, "MapViewPanel", new Vector3(0, 0, -0.5f), false);
			s.mapViewGameObject = Child(mapView, "MapView", Vector3.zero);
			Show(s.mapViewGameObject, "Map1View");
			Button(mapView, "MapClose", new Vector3(0, -2.5f, 0));
			// Every map view uses the MapViews material; the view panel starts hidden.
			s.mapMaterial = MapViews;

			s.playersConnectedScreen = Child(screen, "PlayersConnected", Vector3.zero, false);
			s.ReadyObject = Button(s.playersConnectedScreen, "Ready", Slot(0));
			s.PlayerConnectedHeadLine = Text(s.playersConnectedScreen, "HeadLine", Slot(2));
			s.joinedText = Text(s.playersConnectedScreen, "Joined", Slot(7));
			// The result text sits on the screen itself, outside its sub-screens, so it stays up
			// while they are hidden.
			s.resultTextMesh = Text(screen, "Result", new Vector3(0, -3.5f, 0));
			return s;
		}

		/// <summary>
		/// The shared dialog, in front of every screen.
		/// </summary>
		public static void Dialog()
		{
			GameObject root = UIRoot("DialogBox");
			MyDialogBox box = root.AddComponent<MyDialogBox>();
			// At local z -1 the dialog sits in front of the screens, so raycasts hit its parts
			// first.
			box.dialog = Child(root, "Dialog", new Vector3(0, 0, -1));
			// Screen-wide, behind the dialog's own buttons: a tap outside them reaches no screen.
			Box(box.dialog, new Vector3(0, 0, 0.5f), new Vector3(40, 20, 0.2f));
			box.titleText = Text(box.dialog, "Title", new Vector3(0, 2, 0));
			box.messageText = Text(box.dialog, "Message", new Vector3(0, 1, 0));
			// The names match MyDialogBox's Action_DialogBox_OK, Action_DialogBox_CANCEL and
			// Action_DialogBox_NEVER. Open hides the cancel and never buttons, so a single-button
			// dialog shows only OK at x -3.
			box.okText = Text(Button(box.dialog, "DialogBox_OK", new Vector3(-3, -1, 0)), "Label", Vector3.zero);
			box.cancelButton = Button(box.dialog, "DialogBox_CANCEL", new Vector3(0, -1, 0));
			box.cancelText = Text(box.cancelButton, "Label", Vector3.zero);
			box.neverButton = Button(box.dialog, "DialogBox_NEVER", new Vector3(3, -1, 0));
			box.neverText = Text(box.neverButton, "Label", Vector3.zero);
		}
	}
}
