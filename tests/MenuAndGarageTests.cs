// J1..J11: the menu and the garage of the "JunkYard" level, played through the real buttons.
using System.Collections.Generic;
using System.Linq;
using StartProgram;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the JunkYard menu and garage through simulated taps, drags and frame steps on the Device
/// and Host harness from GameTest, then checks the shown screens, dialog texts, PlayerPrefs, the
/// coins text and the weapons mounted on the garage cars. Most tests seed saved state with
/// SavePrefs or PlayerPrefs, call StartJunkYard, act, and end with NoExceptions. PlayerPrefs
/// outlives a StartJunkYard call, so tests that start the level a second time check what the first
/// run saved. Static game state such as Constants.isSoundOn, Random's seed and the store answer for
/// InAppBilling is set before the step that reads it.
/// </summary>
public class MenuAndGarageTests : GameTest
{
	// Seeds set when the game-mode screen first shows, for the draw 2 s later (after the backdrop
	// camera's draw of each frame): 0, the prompt, or not.
	const int PromptSeed = 2, NoPromptSeed = 1;
	/// <summary>
	/// Weapons string the first run is expected to save for the first car: each entry is a weapon
	/// name, '}', a local position x,y,z and '^'. The entries match the positions Mounted reports
	/// in J2, such as MachineGun at (-0.60, 0.20, 1.60).
	/// </summary>
	const string DefaultWeapons = "MachineGun}-0.6,0.2,1.6^MachineGun}0.6,0.2,1.6^Missile}-0.9,0.4,-1.6^";

	/// <summary>
	/// Writes every pair and then saves, so the values are stored before StartJunkYard starts the
	/// level and reads them.
	/// </summary>
	static void SavePrefs(params (string key, int value)[] prefs)
	{
		foreach (var p in prefs)
			PlayerPrefs.SetInt(p.key, p.value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Uses activeSelf, not activeInHierarchy, and keeps the manager's list order; the tests expect
	/// exactly one name.
	/// </summary>
	static string[] ShownScreens()
	{
		return ScreenManager.Instance.screens.Where(s => s.gameObject.activeSelf).Select(s => s.name).ToArray();
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so a hidden or disabled path gives false; this
	/// stands for "is on screen".
	/// </summary>
	static bool Shows(string path)
	{
		return GameObject.Find(path) != null;
	}

	static string DialogText(string path)
	{
		return Device.TextOf("DialogBox/Dialog/" + path);
	}

	/// <summary>
	/// Lets 1.1 s of game time pass after the tap before a test uses the garage.
	/// </summary>
	static void OpenGarage()
	{
		Device.Tap("Garage");
		Device.Run(1.1f);
	}

	/// <summary>
	/// GoBack on the single-player screen shows the game-mode screen (see J1). The seed is set
	/// after that tap and before the 2.1 s run, so the draw made 2 s after the screen shows uses a
	/// known sequence.
	/// </summary>
	static void ShowGameModeScreen(int seed)
	{
		Device.Tap("GoBack");
		UnityEngine.Random.InitState(seed);
		Device.Run(2.1f);
	}

	/// <summary>
	/// Car number is the car index plus one (index 1 shows AICar_2 in J7). Transform.Find also
	/// finds inactive children, so hidden cars can still be checked.
	/// </summary>
	static Transform GarageCar(int number)
	{
		return GameObject.Find("Garage").transform.Find("AICar_" + number);
	}

	/// <summary>
	/// Keeps only children that carry a WeaponController and formats each as name plus
	/// localPosition with Vector3's two-decimal text, e.g. "MachineGun(Clone) (-0.60, 0.20, 1.60)".
	/// </summary>
	static string[] Mounted(int carNumber)
	{
		Transform car = GarageCar(carNumber);
		List<string> weapons = new List<string>();
		for (int i = 0; i < car.childCount; i++)
		{
			if (car.GetChild(i).GetComponent<WeaponController>())
				weapons.Add(car.GetChild(i).name + " " + car.GetChild(i).localPosition);
		}
		return weapons.ToArray();
	}

	/// <summary>
	/// eulerAngles.y lies in 0..360, so a turn past zero wraps; J8 expects 340..343 after dragging
	/// back past the start.
	/// </summary>
	static float CameraYaw
	{
		get { return GameObject.Find("JunkYardCamera").transform.eulerAngles.y; }
	}

	/// <summary>
	/// Every drag runs at y = 60 in 20 steps. Left to right (fromX &lt; toX) raises the yaw, and
	/// right to left lowers it.
	/// </summary>
	static void DragAcross(float fromX, float toX, int times)
	{
		for (int i = 0; i < times; i++)
			Device.Drag(new Vector2(fromX, 60), new Vector2(toX, 60), 20);
	}

	// ---- J1 Menu navigation ----

	[Fact]
	public void J1_TapsRunTheShownScreensActionsWithTheClickOnlyWhileSoundIsOn()
	{
		// The level opens on the single-player screen alone.
		StartJunkYard();
		Assert.Equal(new[] { "SinglePlayerScreen" }, ShownScreens());

		Device.Tap("GoBack");
		Assert.Equal(new[] { "GameModeScreen" }, ShownScreens());
		// The click is played at a point; exactly one clip has played at this stage.
		Assert.Equal("ButtonClick", Assert.Single(Host.ClipsPlayedAtPoint).name);

		// With sound off, a second screen change still works, but the clip count stays at one.
		Constants.isSoundOn = false;
		Device.Tap("SinglePlayer");
		Assert.Equal(new[] { "SinglePlayerScreen" }, ShownScreens());
		Assert.Single(Host.ClipsPlayedAtPoint);
		NoExceptions();
	}

	[Fact]
	public void J1_APressReleasedOverAnotherButtonRunsNothing()
	{
		StartJunkYard();
		Transform race = Device.Button("Race").transform;
		Vector3 scale = race.localScale;

		// Press over Race: the button shrinks to 90% while it is held.
		Host.SetMouse(Device.ScreenPoint(race), true);
		Device.Frame();
		Assert.Equal(scale * 0.9f, race.localScale);
		// Release over Garage. The scale comes back, and neither action runs: the screen is
		// unchanged, and UICommons, which Garage hides, is still shown.
		Host.SetMouse(Device.ScreenPoint(Device.Button("Garage").transform), false);
		Device.Frame();

		Assert.Equal(scale, race.localScale);
		Assert.Equal(new[] { "SinglePlayerScreen" }, ShownScreens());
		Assert.True(Shows("UICommons"));
		NoExceptions();
	}

	[Fact]
	public void J1_GarageHidesTheMenuCommonsAndDoneReturnsToTheMenu()
	{
		StartJunkYard();
		// The camera switch to JunkYardCamera happens on the tap itself, before any time passes.
		Device.Tap("Garage");
		Assert.Equal(new[] { "CarSelectionScreen" }, ShownScreens());
		Assert.False(Shows("UICommons"));
		Assert.Equal("JunkYardCamera", Camera.main.name);

		Device.Run(1.1f);
		Device.Tap("GoBack");
		Assert.Equal(new[] { "SinglePlayerScreen" }, ShownScreens());
		Assert.True(Shows("UICommons"));
		Assert.False(ScreenManager.Instance.JunkYardCamera.enabled);
		NoExceptions();
	}

	// ---- J2 Player profile ----

	[Fact]
	public void J2_FirstRunTakesTheDefaultCarAndSavesAndMountsItsWeapons()
	{
		StartJunkYard();

		// The first run creates an 18-character id, and the player id ends in "$" plus that id.
		string deviceId = PlayerPrefs.GetString("DeviceBigId");
		Assert.Equal(18, deviceId.Length);
		Assert.EndsWith("$" + deviceId, MultiplayerLogic.currentPlayerId);
		Assert.Equal("You", MultiplayerLogic.currentPlayerCarData.playerName);
		Assert.Equal(0, CarSelectionScreen.IndexOfCar);
		// Car index 0 is stored under the AICar_1 key, so weapon keys use the index plus one.
		Assert.Equal(DefaultWeapons, PlayerPrefs.GetString("AICar_1_AquiredWeapons"));
		Assert.Equal(new[] { "MachineGun(Clone) (-0.60, 0.20, 1.60)", "MachineGun(Clone) (0.60, 0.20, 1.60)", "Missile(Clone) (-0.90, 0.40, -1.60)" }, Mounted(1));
		NoExceptions();
	}

	[Fact]
	public void J2_ASavedLastCarAndDeviceIdAreReadBack()
	{
		// With a saved id and LastCar, the test expects the id back, car index 4 and armor 3, and
		// no weapons saved under AICar_5 or mounted on AICar_1.
		PlayerPrefs.SetString("DeviceBigId", "42");
		PlayerPrefs.SetString("LastCar", "You\n4\nOld\n1\n2\n3\n4\n5\nMissile}0,0.3,-1^");
		PlayerPrefs.Save();
		StartJunkYard();

		Assert.EndsWith("$42", MultiplayerLogic.currentPlayerId);
		Assert.Equal(4, MultiplayerLogic.currentPlayerCarData.CarIndex);
		Assert.Equal(3, MultiplayerLogic.currentPlayerCarData.Armor);
		Assert.False(PlayerPrefs.HasKey("AICar_5_AquiredWeapons"));
		Assert.Empty(Mounted(1));
		OpenGarage();
		Assert.Equal("PhotonX 90", Device.TextOf("CarSelectionScreen/CarName"));
		NoExceptions();
	}

	// ---- J3 Game type ----

	[Theory]
	[InlineData("Race", 0)]
	[InlineData("DeathMatch", GameType.DeathMatch)]
	[InlineData("BossFight", 3)]
	public void J3_AGameTypeSetsTheComputerCarsAndShowsTheMaps(string button, int gameType)
	{
		StartJunkYard();
		Device.Tap(button);

		Assert.Equal(new[] { "MapSelectionScreen" }, ShownScreens());
		Assert.Equal(gameType, Multiplayer_Client.gametype);
		List<Cardata> cars = MultiplayerLogic.NPCList;
		// Boss fight (3) gives one computer car with index 9 and armor 9. Race and DeathMatch give
		// five, with IDs "<playerId>_theaicarsonly_0" through "_4" and car indexes within 0..9.
		if (gameType == 3)
		{
			Assert.Equal(9, Assert.Single(cars).CarIndex);
			Assert.Equal(9, cars[0].Armor);
		}
		else
		{
			Assert.Equal(Enumerable.Range(0, 5).Select(i => MultiplayerLogic.currentPlayerId + "_theaicarsonly_" + i), cars.Select(c => c.ID));
			Assert.All(cars, c => Assert.InRange(c.CarIndex, 0, 9));
		}
		NoExceptions();
	}

	// ---- J4 Map selection ----

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void J4_AMapLoadsItsSceneThroughTheLoadingScreenShowingIt(int map)
	{
		// Going to the maps, back, and to the maps again checks the back path and that a second
		// entry still works.
		StartJunkYard();
		Device.Tap("Race");
		Device.Tap("GoBack");
		Assert.Equal(new[] { "SinglePlayerScreen" }, ShownScreens());
		Device.Tap("Race");
		Device.Tap("map" + map);

		// The map tap switches to LoadingScreen at once. The MapView renderer is taken from that
		// scene before stepping on.
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		Assert.Equal(map, MapSelectionScreen.mapIndex);
		Renderer view = GameObject.Find("MapView").GetComponent<Renderer>();
		// Steps 0.1 s at a time until the match level loads; map 1 uses MatchLevels[0].
		Assert.True(Device.RunUntilLevel(Levels.MatchLevels[map - 1], 0.1f));
		Assert.Equal("Map" + map + "View", view.sharedMaterial.name);
		NoExceptions();
	}

	// ---- J5 Rate prompt ----

	[Fact]
	public void J5_NeverStoresZeroAndThePromptStopsShowing()
	{
		// DoRate starts at 1, and PromptSeed makes the rate prompt appear over the game-mode
		// screen.
		StartJunkYard();
		ShowGameModeScreen(PromptSeed);
		Assert.Equal(1, PlayerPrefs.GetInt("DoRate"));
		Assert.Equal("Confirm !", DialogText("Title"));
		Assert.Equal(new[] { "Yes", "Not now", "Never" },
			new[] { DialogText("DialogBox_OK/Label"), DialogText("DialogBox_CANCEL/Label"), DialogText("DialogBox_NEVER/Label") });

		// Never stores 0 and opens no URL. A restart with the same seed then shows no prompt, so
		// the stored 0 turns it off for later starts.
		Device.Tap("DialogBox_NEVER");
		Assert.False(Shows("DialogBox/Dialog"));
		Assert.Equal(0, PlayerPrefs.GetInt("DoRate"));
		Assert.Empty(Host.OpenedURLs);

		StartJunkYard();
		ShowGameModeScreen(PromptSeed);
		Assert.False(Shows("DialogBox/Dialog"));
		NoExceptions();
	}

	[Theory]
	[InlineData("DialogBox_OK", true)]
	[InlineData("DialogBox_CANCEL", false)]
	public void J5_YesOpensTheStorePageAndNotNowOnlyCloses(string button, bool opensStore)
	{
		StartJunkYard();
		ShowGameModeScreen(PromptSeed);
		Device.Tap(button);

		Assert.False(Shows("DialogBox/Dialog"));
		Assert.Equal(opensStore, Host.OpenedURLs.Count == 1 && Host.OpenedURLs[0].StartsWith("market://details?id="));
		Assert.Equal(opensStore ? 1 : 0, Host.OpenedURLs.Count);
		Assert.Equal(1, PlayerPrefs.GetInt("DoRate"));
		NoExceptions();
	}

	[Fact]
	public void J5_NoPromptWhenTheDrawIsNotZero()
	{
		StartJunkYard();
		// Even with DoRate at 1, NoPromptSeed's draw shows no prompt.
		ShowGameModeScreen(NoPromptSeed);
		Assert.False(Shows("DialogBox/Dialog"));
		Assert.Equal(1, PlayerPrefs.GetInt("DoRate"));
		NoExceptions();
	}

	// ---- J6 Multiplayer unlock ----

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void J6_UnlockingMultiplayerGoesThroughTheStore(bool storeAnswersPaid)
	{
		// DoRate 0 keeps the rate prompt from showing on the game-mode screen. The store answer is
		// fixed before start.
		SavePrefs(("DoRate", 0));
		InAppBilling.AnswerPaidForTest(storeAnswersPaid);
		StartJunkYard();
		Device.Tap("GoBack");
		Device.Tap("MultiPlayer");
		Assert.Equal("Do you want to unlock multiplayer?", DialogText("Message"));
		Assert.Equal("NO", DialogText("DialogBox_CANCEL/Label"));

		Device.Tap("DialogBox_OK");
		// One frame after OK, hasMultiplayer equals the store's answer.
		Device.Frame();
		Assert.False(Shows("DialogBox/Dialog"));
		Assert.Equal(storeAnswersPaid, ShopScreen.inApp.hasMultiplayer);

		// Still locked: the next tap asks again; unlocked: it asks no more.
		Device.Tap("MultiPlayer");
		Assert.Equal(!storeAnswersPaid, Shows("DialogBox/Dialog"));
		// In both cases the tap leaves the game-mode screen shown.
		Assert.Equal(new[] { "GameModeScreen" }, ShownScreens());
		NoExceptions();
	}

	// ---- J7 Car selection and purchase ----

	[Fact]
	public void J7_BuyingACarSpendsCoinsAndSavesOwnership()
	{
		// The first car, index 0, is owned: GoBack shows and Previous is hidden at the lower end.
		SavePrefs(("Coins", 2000));
		StartJunkYard();
		OpenGarage();
		Assert.Equal("Havoc Mini 45", Device.TextOf("CarSelectionScreen/CarName"));
		Assert.True(Shows("CarSelectionScreen/GoBack"));
		Assert.False(Shows("CarSelectionScreen/Previous"));

		// Car index 1 costs 1500 and is not owned. Only the buy button of the four shows, and the
		// garage swaps car 1 for car 2.
		Device.Tap("Next");
		Assert.Equal("MechaBot 56", Device.TextOf("CarSelectionScreen/CarName"));
		Assert.Equal("1500", Device.TextOf("CarSelectionScreen/CarCost"));
		Assert.Equal(new[] { false, false, false, true },
			new[] { "GoBack", "Weapons", "Upgrade", "BuySelectedCar" }.Select(b => Shows("CarSelectionScreen/" + b)));
		Assert.False(GarageCar(1).gameObject.activeSelf);
		Assert.True(GarageCar(2).gameObject.activeSelf);

		// While the confirm dialog is open, a Next tap does not change the car.
		Device.Tap("BuySelectedCar");
		Assert.Contains("MechaBot 56", DialogText("Message"));
		Device.Tap("Next");
		Assert.Equal("MechaBot 56", Device.TextOf("CarSelectionScreen/CarName"));
		// OK takes 2000 - 1500 = 500 coins, saves them, and sets HasCar_1 to 1. The buy button
		// then hides.
		Device.Tap("DialogBox_OK");
		Assert.Equal("500", Device.TextOf("CoinsManager/CoinsText"));
		Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("HasCar_1"));
		Assert.False(Shows("CarSelectionScreen/BuySelectedCar"));

		// Leaving the garage saves LastCar with the chosen index 1.
		Device.Tap("GoBack");
		Assert.Equal(1, new Cardata(PlayerPrefs.GetString("LastCar")).CarIndex);
		NoExceptions();
	}

	[Fact]
	public void J7_ABuyIsRefusedAboveTheCoinsAndCancelKeepsThem()
	{
		// With 1500 coins, index 2 costs more, so Buy gives an alert with only OK.
		SavePrefs(("Coins", 1500));
		StartJunkYard();
		OpenGarage();
		Device.Tap("Next");
		Device.Tap("Next");
		Device.Tap("BuySelectedCar");
		Assert.Equal("Alert !!", DialogText("Title"));
		Assert.False(Shows("DialogBox/Dialog/DialogBox_CANCEL"));
		Device.Tap("DialogBox_OK");

		Device.Tap("Previous");
		Device.Tap("BuySelectedCar");
		Device.Tap("DialogBox_CANCEL");
		// Cancel on index 1 keeps all 1500 coins, and the car stays unowned, which reads -1.
		Assert.Equal(1500, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(-1, PlayerPrefs.GetInt("HasCar_1"));

		// The whole balance is enough.
		Device.Tap("BuySelectedCar");
		Device.Tap("DialogBox_OK");
		Assert.Equal("0", Device.TextOf("CoinsManager/CoinsText"));
		Assert.Equal(1, PlayerPrefs.GetInt("HasCar_1"));
		Assert.Equal(-1, PlayerPrefs.GetInt("HasCar_2"));
		NoExceptions();
	}

	[Fact]
	public void J7_NextAndPreviousStayWithinTheTenCarsAndOwnershipIsReadBack()
	{
		// Owning index 3 shows the Weapons button only on that car.
		SavePrefs(("HasCar_3", 1));
		StartJunkYard();
		OpenGarage();
		for (int i = 1; i <= 9; i++)
		{
			Device.Tap("Next");
			Assert.Equal(i == 3, Shows("CarSelectionScreen/Weapons"));
		}
		Assert.Equal("City Truck C14", Device.TextOf("CarSelectionScreen/CarName"));
		// At index 9 Next hides. Sending Action_Next directly still keeps index 9, so the action
		// keeps the bound and not just the hidden button. Car 10 shows and car 11 stays hidden.
		Assert.False(Shows("CarSelectionScreen/Next"));
		GameObject.Find("CarSelectionScreen").SendMessage("Action_Next");
		Assert.Equal(9, CarSelectionScreen.IndexOfCar);
		Assert.True(GarageCar(10).gameObject.activeSelf);
		Assert.False(GarageCar(11).gameObject.activeSelf);

		for (int i = 0; i < 9; i++)
			Device.Tap("Previous");
		Assert.False(Shows("CarSelectionScreen/Previous"));
		// Action_Previous at index 0 likewise stays on the first car.
		GameObject.Find("CarSelectionScreen").SendMessage("Action_Previous");
		Assert.Equal("Havoc Mini 45", Device.TextOf("CarSelectionScreen/CarName"));
		NoExceptions();
	}

	// ---- J8 Garage camera ----

	[Fact]
	public void J8_ADragTurnsTheCameraRoundTheCarOutsideTheBlockedAnglesAndTheViewFollows()
	{
		StartJunkYard();
		OpenGarage();
		// The drag rotates the JunkYardCamera object round the car; GarageViewCamera follows it.
		Transform dummy = GameObject.Find("JunkYardCamera").transform, view = GameObject.Find("GarageViewCamera").transform;
		Vector3 car = GarageCar(1).position;
		float distance = Vector3.Distance(dummy.position, car), yaw = CameraYaw;

		// One 300 px drag to the right turns 12..13.5 degrees and keeps the distance to the car to
		// 3 decimal places.
		DragAcross(400, 700, 1);
		Assert.InRange(CameraYaw - yaw, 12f, 13.5f);
		Assert.Equal(distance, Vector3.Distance(dummy.position, car), 3);
		// After 3 s the view is within 0.1 of the dummy and faces the car: a dot product above
		// 0.999 is within about 2.6 degrees.
		Device.Run(3);
		Assert.True(Vector3.Distance(view.position, dummy.position) < 0.1f);
		Assert.True(Vector3.Dot(view.forward, (car - view.position).normalized) > 0.999f);

		// Back past the start, the car-selection screen refuses 300..340.
		DragAcross(1200, 100, 2);
		Assert.InRange(CameraYaw, 340f, 343f);
		NoExceptions();
	}

	[Theory]
	[InlineData("Weapons", 60)]
	[InlineData("Upgrade", 160)]
	public void J8_EachGarageScreenRefusesItsOwnBlockedAngles(string screenButton, float blockedUpTo)
	{
		StartJunkYard();
		OpenGarage();
		Device.Tap(screenButton);
		// Four long drags to the left stop just above each screen's bound: 60..63 on Weapons,
		// 160..163 on Upgrade.
		DragAcross(1200, 100, 4);
		Assert.InRange(CameraYaw, blockedUpTo, blockedUpTo + 3);
		NoExceptions();
	}

	// ---- J9 Car upgrades ----

	[Fact]
	public void J9_UpgradesRaiseTheCarsLevelsAndSpendCoins()
	{
		SavePrefs(("Coins", 1200));
		StartJunkYard();
		OpenGarage();
		Device.Tap("Upgrade");
		Assert.Equal(new[] { "UpgradeScreen" }, ShownScreens());
		Assert.Equal("Level 0|5", Device.TextOf("UpgradeScreen/Buy_Engine/Level"));

		// Engine and SecondaryAmmo together cost 1000 (1200 to 200). Levels show as "Level n|5".
		Device.Tap("Buy_Engine");
		Device.Tap("Buy_SecondaryAmmo");
		Assert.Equal("Level 1|5", Device.TextOf("UpgradeScreen/Buy_Engine/Level"));
		Assert.Equal("200", Device.TextOf("CoinsManager/CoinsText"));
		Assert.Equal(200, PlayerPrefs.GetInt("Coins"));

		// Armor is refused at 200 coins with an alert, and its level stays at 0.
		Device.Tap("Buy_Armor");
		Assert.Equal("Alert !!", DialogText("Title"));
		Device.Tap("DialogBox_OK");
		Assert.Equal("Level 0|5", Device.TextOf("UpgradeScreen/Buy_Armor/Level"));

		Device.Tap("GoBack");
		Assert.Equal(new[] { "CarSelectionScreen" }, ShownScreens());
		// Leaving the upgrade screen puts car 1 back at the garage spot. Leaving the garage saves
		// Engine 1 and SecondaryAmmo 1 in LastCar.
		Assert.Equal(Levels.GarageCarSpot, GarageCar(1).position);
		Device.Tap("GoBack");
		Cardata saved = new Cardata(PlayerPrefs.GetString("LastCar"));
		Assert.Equal(new[] { 1, 0, 0, 0, 1 }, new[] { saved.Engine, saved.Handling, saved.Armor, saved.PrimaryAmmo, saved.SecondaryAmmo });
		NoExceptions();
	}

	[Fact]
	public void J9_LevelsAreKeptPerCarAndStopAtFive()
	{
		// The second car is owned, and its Handling is stored at the top level 5 under its AICar_2
		// key.
		SavePrefs(("Coins", 5000), ("HasCar_1", 1), ("AICar_2_EachProperty2_Handling", 5));
		StartJunkYard();
		OpenGarage();
		Device.Tap("Next");
		Device.Tap("Upgrade");
		Assert.Equal("Level 5|5", Device.TextOf("UpgradeScreen/Buy_Handling/Level"));

		// A Handling tap at 5 neither raises the level nor charges. PrimaryAmmo rises to 1 for
		// AICar_2 only and costs 500 (5000 to 4500).
		Device.Tap("Buy_Handling");
		Device.Tap("Buy_PrimaryAmmo");
		Assert.Equal(5, PlayerPrefs.GetInt("AICar_2_EachProperty2_Handling"));
		Assert.Equal(1, PlayerPrefs.GetInt("AICar_2_EachProperty4_PrimaryAmmo"));
		Assert.False(PlayerPrefs.HasKey("AICar_1_EachProperty4_PrimaryAmmo"));
		Assert.Equal(4500, PlayerPrefs.GetInt("Coins"));
		NoExceptions();
	}

	// ---- J10 Weapon shop ----

	[Fact]
	public void J10_TheShopBrowsesWeaponsAndSellsAUnit()
	{
		SavePrefs(("Coins", 700));
		StartJunkYard();
		OpenGarage();
		Device.Tap("Weapons");
		Assert.Equal(new[] { "Heavy Shooter", "Buy 300 Coins", "0 Unit(s)" }, new[] {
			Device.TextOf("WeaponsScreen/PrimaryWeaponName"), Device.TextOf("WeaponsScreen/PrimaryWeaponCost"), Device.TextOf("WeaponsScreen/PrimaryUnits") });
		Assert.Equal("Big Missile Launcher", Device.TextOf("WeaponsScreen/SecondaryWeaponName"));
		Assert.False(Shows("WeaponsScreen/Controls/PrimaryGroupPrev"));

		// Heavy Shooter costs 300: one unit is bought and saved, and 700 becomes 400.
		Device.Tap("Buyprimary");
		Assert.Contains("Heavy Shooter", DialogText("Message"));
		Device.Tap("DialogBox_OK");
		Assert.Equal("1 Unit(s)", Device.TextOf("WeaponsScreen/PrimaryUnits"));
		Assert.Equal("400", Device.TextOf("CoinsManager/CoinsText"));
		Assert.Equal(1, PlayerPrefs.GetInt("ExtraWeapons_HeavyShooter"));

		// With 400 coins the secondary buy is refused, and the coins stay.
		Device.Tap("Buysecondary");
		Assert.Equal("Alert !!", DialogText("Title"));
		Device.Tap("DialogBox_OK");
		Assert.Equal(400, PlayerPrefs.GetInt("Coins"));

		// The MachineGun model is taken before Next. After Next it sits at PrimaryWeaponSpot, and
		// the previous model is back at scale one.
		Transform shown = GameObject.Find("-All_Guns/MachineGun").transform;
		Device.Tap("PrimaryGroupNext");
		Assert.Equal(new[] { "Machine Gun", "Buy 400 Coins", "0 Unit(s)" }, new[] {
			Device.TextOf("WeaponsScreen/PrimaryWeaponName"), Device.TextOf("WeaponsScreen/PrimaryWeaponCost"), Device.TextOf("WeaponsScreen/PrimaryUnits") });
		Assert.Equal(Vector3.one, GameObject.Find("-All_Guns/HeavyShooter").transform.localScale);
		Assert.Equal(GameObject.Find("PrimaryWeaponSpot").transform.position, shown.position);
		float turn = shown.eulerAngles.y;
		// In 0.5 s the shown gun turns 50 degrees, about 100 per second. DeltaAngle handles the
		// wrap at 360.
		Device.Run(0.5f);
		Assert.Equal(50, Mathf.DeltaAngle(turn, shown.eulerAngles.y), 1);

		Device.Tap("GoQuickHelp");
		Assert.True(Shows("WeaponsScreen/QuickHelp"));
		Device.Tap("CloseQuickHelp");
		Assert.False(Shows("WeaponsScreen/QuickHelp"));
		NoExceptions();
	}

	[Fact]
	public void J10_AListStopsAtItsEndsAndCountsEachWeaponsUnits()
	{
		// Saved Hand Grenade units are the count shown when that weapon comes up, third in the
		// secondary list.
		SavePrefs(("ExtraWeapons_HandGrenade", 2));
		StartJunkYard();
		OpenGarage();
		Device.Tap("Weapons");
		Assert.Equal("0 Unit(s)", Device.TextOf("WeaponsScreen/SecondaryUnits"));
		Device.Tap("SecondaryGroupNext");
		Device.Tap("SecondaryGroupNext");
		Assert.Equal("Hand Grenade", Device.TextOf("WeaponsScreen/SecondaryWeaponName"));
		Assert.Equal("2 Unit(s)", Device.TextOf("WeaponsScreen/SecondaryUnits"));
		// At the end Next hides, and a direct Action_SecondaryGroupNext keeps the last weapon.
		Assert.False(Shows("WeaponsScreen/Controls/SecondaryGroupNext"));
		GameObject.Find("WeaponsScreen").SendMessage("Action_SecondaryGroupNext");
		Assert.Equal("Hand Grenade", Device.TextOf("WeaponsScreen/SecondaryWeaponName"));

		Device.Tap("SecondaryGroupPrev");
		Device.Tap("SecondaryGroupPrev");
		Assert.Equal("Big Missile Launcher", Device.TextOf("WeaponsScreen/SecondaryWeaponName"));
		Assert.False(Shows("WeaponsScreen/Controls/SecondaryGroupPrev"));
		NoExceptions();
	}

	// ---- J11 Weapon mounting ----

	static WeaponsScreen Weapons
	{
		// Looked up on every use, so it always reads the screen as it is now.
		get { return GameObject.Find("WeaponsScreen").GetComponent<WeaponsScreen>(); }
	}

	static bool[] OpenMarkers()
	{
		// The first three marker managers' open flags.
		return Weapons.MarkersPosColorMngr.Take(3).Select(m => m.isOpen).ToArray();
	}

	/// <summary>
	/// Press above the marker's drop point, move straight down to it (no turn of the camera) and release.
	/// </summary>
	static void DropOnMarker(int marker)
	{
		// Shift is 100 px scaled to the screen width in integer math: 100 on a 906-wide screen,
		// 200 on 1812. The drop point is moved left and down by it from the marker's screen
		// position.
		int shift = 100 * Screen.width / 906;
		Vector3 at = Camera.main.WorldToScreenPoint(Weapons.Markers[marker].transform.position) - new Vector3(shift, shift, 0);
		// The marker shows: ahead of the camera, on the screen.
		Assert.True(at.z > 0 && at.x > 0 && at.x < Screen.width && at.y > 0 && at.y < Screen.height, at.ToString());
		// Starts 60 px above and moves in 3 steps.
		Device.Drag((Vector2)at + new Vector2(0, 60), at, 3);
	}

	static void TapWeaponAt(Vector3 localPosition)
	{
		// Turns a point in car 1's local space into world and then screen coordinates and taps
		// there.
		Device.TapAt(Camera.main.WorldToScreenPoint(GarageCar(1).TransformPoint(localPosition)));
	}

	[Fact]
	public void J11_AMountedWeaponIsSavedAndMountedAgainAtTheNextStart()
	{
		SavePrefs(("ExtraWeapons_HeavyShooter", 1));
		StartJunkYard();
		OpenGarage();
		Device.Tap("Weapons");
		// Picking up the group takes its only Heavy Shooter unit: units read 0, the remove target
		// shows and the controls hide.
		Device.Tap("PrimaryGroup");
		Assert.Equal("0 Unit(s)", Device.TextOf("WeaponsScreen/PrimaryUnits"));
		Assert.True(Shows("WeaponsScreen/RemoveWeapon"));
		Assert.False(Shows("WeaponsScreen/Controls"));
		// The default loadout's machine guns close the two front points.
		Assert.Equal(new[] { false, false, true }, OpenMarkers());

		// Dropping on marker 2 mounts the gun at local (0, 0.4, -1.6). The controls return.
		DropOnMarker(2);
		Assert.Contains("HeavyShooter (0.00, 0.40, -1.60)", Mounted(1));
		Assert.True(Shows("WeaponsScreen/Controls"));
		Assert.False(Shows("WeaponsScreen/RemoveWeapon"));

		// Leaving the weapons screen appends the new entry after the default string. After a
		// restart, four weapons are mounted with Clone names.
		Device.Tap("GoBack");
		Assert.StartsWith(DefaultWeapons + "HeavyShooter}", PlayerPrefs.GetString("AICar_1_AquiredWeapons"));
		Device.Tap("GoBack");
		StartJunkYard();
		Assert.Equal(4, Mounted(1).Length);
		Assert.Contains("HeavyShooter(Clone) (0.00, 0.40, -1.60)", Mounted(1));

		// On a car without weapons, a drop aimed at each group's last open point, with the points before
		// it still open, mounts there, until every point is taken.
		PlayerPrefs.SetString("LastCar", "You\n0\nMyCar\n0\n0\n0\n0\n0\n");
		PlayerPrefs.DeleteKey("AICar_1_AquiredWeapons");
		SavePrefs(("ExtraWeapons_HeavyShooter", 3), ("ExtraWeapons_BigMissileLauncher", 2));
		StartJunkYard();
		OpenGarage();
		Device.Tap("Weapons");
		for (int i = 0; i < 5; i++)
		{
			Device.Tap(i < 3 ? "PrimaryGroup" : "SecondaryGroup");
			// Picks the last open marker whose world y is above -100; the m check skips destroyed
			// entries. Three pickups are primary and two secondary.
			int last = System.Array.FindLastIndex(Weapons.MarkersPosColorMngr, m => m && m.isOpen && m.transform.position.y > -100);
			Vector3 aimed = Weapons.Markers[last].transform.position;
			DropOnMarker(last);
			// The new weapon is expected as the car's last child, at the aimed point to two
			// decimals.
			Assert.Equal(aimed.ToString(), GarageCar(1).GetChild(GarageCar(1).childCount - 1).position.ToString());
		}
		Assert.Equal(5, Mounted(1).Length);
		NoExceptions();
	}

	[Fact]
	public void J11_DroppingOnTheRemoveButtonGivesTheUnitBack()
	{
		SavePrefs(("ExtraWeapons_HeavyShooter", 1));
		StartJunkYard();
		OpenGarage();
		Device.Tap("Weapons");
		Device.Tap("PrimaryGroup");
		Vector2 remove = Device.ScreenPoint(GameObject.Find("WeaponsScreen/RemoveWeapon").transform);
		// Dropping the held unit on the remove button gives it back: 1 unit and a saved 1. The
		// default three stay mounted.
		Device.Drag(remove + new Vector2(0, 100), remove, 3);

		Assert.Equal("1 Unit(s)", Device.TextOf("WeaponsScreen/PrimaryUnits"));
		Assert.Equal(1, PlayerPrefs.GetInt("ExtraWeapons_HeavyShooter"));
		Assert.Equal(3, Mounted(1).Length);
		Assert.True(Shows("WeaponsScreen/Controls"));
		NoExceptions();
	}

	[Fact]
	public void J11_TappingAMountedWeaponOffersCancelOrRemoveAndFreesItsPoint()
	{
		StartJunkYard();
		OpenGarage();
		Device.Tap("Weapons");
		Vector3 frontLeft = new Vector3(-0.6f, 0.2f, 1.6f);
		// Tapping the front-left gun opens the cancel-or-remove subscreen and hides the controls.
		// Cancel keeps all three, and the child's scale is one again.
		TapWeaponAt(frontLeft);
		Assert.True(Shows("WeaponsScreen/RemoveWeaponSubScreen"));
		Assert.False(Shows("WeaponsScreen/Controls"));
		Device.Tap("Cancel");
		Assert.False(Shows("WeaponsScreen/RemoveWeaponSubScreen"));
		Assert.Equal(3, Mounted(1).Length);
		Assert.Equal(Vector3.one, GarageCar(1).GetChild(1).localScale);

		TapWeaponAt(frontLeft);
		// Remove unmounts that gun. Its unit then shows on the Machine Gun entry as 1.
		Device.Tap("Remove");
		Assert.DoesNotContain("MachineGun(Clone) (-0.60, 0.20, 1.60)", Mounted(1));
		Assert.True(Shows("WeaponsScreen/Controls"));
		Device.Tap("PrimaryGroupNext");
		Assert.Equal("1 Unit(s)", Device.TextOf("WeaponsScreen/PrimaryUnits"));

		// Picking it up again finds the first point open.
		Device.Tap("PrimaryGroup");
		Assert.Equal(new[] { true, false, true }, OpenMarkers());
		NoExceptions();
	}
}
