// The match levels (maps 1 to 3): the track read from the map's data files, the car prefabs, the
// cameras, the match's UI and the game's match-wide objects.
using UnityEngine;
using static StartProgram.SceneKit;

namespace StartProgram
{
	public static partial class Levels
	{
		public const int GroundLayer = 11;
		/// <summary>
		/// Sizes the CarPrefabs array, and CarPrefab scales each car's stats by its index, so
		/// raising it adds stronger, dearer cars. The last index, 9 here, is the one that gets a
		/// trailer.
		/// </summary>
		public const int NumberOfCarPrefabs = 10;
		/// <summary>
		/// Six starting spots in two columns at x = -8 and 8, in rows at z 20, 35 and 50.
		/// BuildMatch hands AssignAllInGameStart a clone, so changes to its copy leave this shared
		/// array as it is.
		/// </summary>
		public static readonly Vector3[] GridSlots = {
			new Vector3(-8, 1, 20), new Vector3(8, 1, 20), new Vector3(-8, 1, 35),
			new Vector3(8, 1, 35), new Vector3(-8, 1, 50), new Vector3(8, 1, 50) };

		/// <summary>
		/// map counts from 1, as Register passes i + 1, and names the waypoint file: map 2 reads
		/// "Map2_WayPoints.txt". The track read from that file needs three points or more, because
		/// track[2] is used below. With 30 points the speed breakers sit at track[10] and
		/// track[20], the camera zones at track[2] and track[15], and the power-ups at track[1],
		/// track[14] and track[28].
		/// </summary>
		static void BuildMatch(int map)
		{
			Begin();
			// First, so that its Instance is there when the match's UIs start.
			AssignAllInGameStart assign = Root("AssignAllInGameStart", Vector3.zero).AddComponent<AssignAllInGameStart>();
			WayPointsData wayPoints = Root("WayPointsData", Vector3.zero).AddComponent<WayPointsData>();
			wayPoints.WayPointDataFile = DataFile("Map" + map + "_WayPoints.txt");
			// The track's points place the ground, the walls and the zones along it.
			Vector3[] track = wayPoints.StringToVectorArray(wayPoints.WayPointDataFile.text);

			Root("TimeExtended", Vector3.zero).AddComponent<TimeExtended>();
			Root("TimeSpeedManager", Vector3.zero).AddComponent<TimeSpeedManager>();
			GameObject soundObject = Root("SoundManager", Vector3.zero);
			soundObject.AddComponent<AudioSource>().clip = Clip("Ambience");
			// The ambience clip goes on the AudioSource, and the effect clips go on the
			// SoundManager beside it on the same object.
			SoundManager sounds = soundObject.AddComponent<SoundManager>();
			sounds.carSoundSeamless = Clip("carSoundSeamless");
			sounds.BulletOneShot = Clip("BulletOneShot");
			sounds.MissileShot = Clip("MissileShot");
			sounds.MissileSound = Clip("MissileSound");
			sounds.MissileExplosion = Clip("MissileExplosion");
			sounds.CarExplosion = Clip("CarExplosion");
			sounds.carStart = Clip("carStart");
			sounds.carRepeat = Clip("carRepeat");
			sounds.hitSounds = new AudioClip[] { Clip("Hit1"), Clip("Hit2") };
			Root("AICarsData", Vector3.zero).AddComponent<AICarsData>();
			// Maps a dot product from 0 to 1 onto friction in a straight line from 0.1 to 0.8: a
			// dot of 0.5 gives 0.45.
			Root("FrictionCurve", Vector3.zero).AddComponent<FrictionCurve>().dotProductToFrictionCurve = AnimationCurve.Linear(0, 0.1f, 1, 0.8f);
			DetectLapChecker laps = Root("DetectLapChecker", Vector3.zero).AddComponent<DetectLapChecker>();
			// All three lap files are loaded whatever the map, so the lap checker gets every map's
			// data.
			laps.Map1_LapData = DataFile("Map1_LapData.txt");
			laps.Map2_LapData = DataFile("Map2_LapData.txt");
			laps.Map3_LapData = DataFile("Map3_LapData.txt");
			SpeedBreakerManager breakers = Root("SpeedBreakerManager", Vector3.zero).AddComponent<SpeedBreakerManager>();
			// Two speed breakers, 40 by 20 by 40, a third and two thirds of the way along the
			// track's points. numberOfSB is set to match this array's length and must change with
			// it.
			breakers.eachSBproperty = new EachSBProperty[] {
				new EachSBProperty { topSpeed = 20, bounds = new Bounds(track[track.Length / 3], new Vector3(40, 20, 40)) },
				new EachSBProperty { topSpeed = -1, bounds = new Bounds(track[2 * track.Length / 3], new Vector3(40, 20, 40)) } };
			breakers.numberOfSB = 2;
			CarWillNotFallThroughGround ground = Root("CarWillNotFallThroughGround", Vector3.zero).AddComponent<CarWillNotFallThroughGround>();
			// The check starts below the walls' tops, so only the ground lies under it.
			ground.map1 = new MapGroundData { MaxHeight = 2, MinHeight = -10 };
			// map2 and map3 take map1's heights, so one ground check serves every map.
			ground.map2 = ground.map1;
			ground.map3 = ground.map1;
			// A bit mask with only bit 11 set (1 << 11 = 2048), the layer BuildTrack puts the
			// ground and the walls on.
			ground.layer = 1 << GroundLayer;
			Root("FullRepairAnimation", Vector3.zero).AddComponent<FullRepairAnimation>();
			// Runs after the track is read, since the ground and the walls are sized from its
			// points.
			BuildTrack(track);
			ThePoolManager pools = Root("ThePoolManager", Vector3.zero).AddComponent<ThePoolManager>();
			// The order is the pool index: 1 is the plain missile, 2 the homing one, and 5 the
			// turret hit that Weapon's ParticlePoolIndex = 5 points at.
			pools.allPools = new ObjectPool[] {
				Pool(Effect("MissileImpact")), Pool(Missile(false)), Pool(Missile(true)),
				Pool(Effect("CarExplosion")), Pool(Effect("Smoke")), Pool(Effect("TurretHit")) };
			// The weapon set goes under "-All_Guns" at y = -100. The returned object isn't kept
			// here.
			BuildAllGuns();

			// Cameras: the follow object carries the camera and its shaker on a child, so the
			// follow's turn and the shake's add up.
			GameObject followObject = Root("_(3)CameraMain", new Vector3(0, 5, 0));
			SmoothFollow follow = followObject.AddComponent<SmoothFollow>();
			follow.distance = 12;
			follow.height = 5;
			GameObject mainCameraObject = Child(followObject, "ActualCamera", Vector3.zero);
			mainCameraObject.tag = "MainCamera";
			Camera mainCamera = mainCameraObject.AddComponent<Camera>();
			mainCameraObject.AddComponent<_ObjectPosition>();
			GameObject rearCameraObject = Root("RearViewCamera", new Vector3(0, 5, 0));
			// Depth 1 draws the rear camera after the main one, which keeps Unity's default depth
			// of 0, so the rear view shows over it.
			rearCameraObject.AddComponent<Camera>().depth = 1;
			SmoothFollowv2 rearFollow = rearCameraObject.AddComponent<SmoothFollowv2>();
			// The shaker sits on the child camera and is given the rear camera's follow as well.
			MainCameraShaker shaker = mainCameraObject.AddComponent<MainCameraShaker>();
			shaker.ActualCamera = mainCameraObject.transform;
			shaker.smtFlw2 = rearFollow;
			BoostCameraAnimation boost = mainCameraObject.AddComponent<BoostCameraAnimation>();
			boost.cameras = new Camera[] { mainCamera };
			CameraMoodManager mood = Root("CameraMoodManager", Vector3.zero).AddComponent<CameraMoodManager>();
			mood.smtFollow = follow;
			// Two zones, 60 by 40 by 60: the one at track[2] sets a mood, and the one at the
			// track's middle point has revertToNormal set.
			mood.eachSettings = new EachSetting[] {
				new EachSetting { revertToNormal = false, bounds = new Bounds(track[2], new Vector3(60, 40, 60)) },
				new EachSetting { revertToNormal = true, bounds = new Bounds(track[track.Length / 2], new Vector3(60, 40, 60)) } };
			GIController gi = Root("GIController", Vector3.zero).AddComponent<GIController>();
			gi.FogColor = new Color(0.5f, 0.5f, 0.6f);
			gi.FogStart = 50;
			gi.FogEnd = 400;
			gi.CarRefectionRGB = new Texture2D(4, 4);
			_FakeLightSet fakeLight = Root("FakeLight", new Vector3(0, 30, 0)).AddComponent<_FakeLightSet>();
			fakeLight._lightColor = Color.white;
			// An animated board 8 units above the first track point, with nine 1 by 1 textures as
			// its frames.
			GameObject frames = Root("AnimatedBoard", track[0] + new Vector3(0, 8, 0));
			Show(frames, "AnimatedBoard");
			frames.AddComponent<FramesAnimation>().tex = new Texture2D[] {
				new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1),
				new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };

			// The controls are built first, because every match UI takes them. The game-over
			// screen comes before RaceUI, which needs it, and then gets its raceUI back-reference.
			Camera uiCamera = UICamera();
			GameObject controls = MatchControls(uiCamera);
			GameOverSCreen gameOver = GameOverScreen();
			RaceUI raceUI = RaceUI(gameOver, controls);
			gameOver.raceUI = raceUI;
			DeathMatchUI(gameOver, controls);
			BossFightUI(gameOver, controls);
			PauseScreen(uiCamera, controls);
			Dialog();

			GameObject killInfo = UIRoot("KillInfo");
			// Placed from UIOrigin like the other UI roots: the kill info goes 5 left and 2.5 up.
			killInfo.transform.position = UIOrigin + new Vector3(-5, 2.5f, 0);
			Show(Child(killInfo, "Bg", Vector3.zero), "KillInfoBg");
			Text(killInfo, "MessageText", Vector3.zero);
			GameObject message = UIRoot("Message");
			message.transform.position = UIOrigin + new Vector3(0, 1, 0);
			TextMesh messageText = Text(message, "MessageText", Vector3.zero);
			Text(UIRoot("WrongWay"), "Text", Vector3.zero, "Wrong Way!!");
			Text(UIRoot("ArrowToR"), "Text", new Vector3(-5, -1, 0), "Tap R");

			// Root's third argument is false here, as for the pooled prefabs and the car prefabs.
			// The three power-ups under it go near the start (track[1]), just before the middle,
			// and at the second-to-last point.
			GameObject rest = Root("Rest", Vector3.zero, false);
			PowerUp(rest, "FullAmmo", PowersForPlayerOnly.PowerType.FullAmmo, track[1]);
			PowerUp(rest, "Repair", PowersForPlayerOnly.PowerType.Repair, track[track.Length / 2 - 1]);
			PowerUp(rest, "Boost", PowersForPlayerOnly.PowerType.Boost, track[track.Length - 2]);

			assign.MessageText = messageText;
			assign._RaceUI = raceUI.gameObject;
			assign.Rest = rest;
			assign.smtFollow = follow;
			// Clone gives the assigner its own array of the six grid slots.
			assign.PossibleLocation = (Vector3[])GridSlots.Clone();
			assign.CarPrefabs = new GameObject[NumberOfCarPrefabs];
			// One final explosion is built and shared by all ten car prefabs.
			GameObject finalExplosion = FinalExplosion();
			for (int i = 0; i < NumberOfCarPrefabs; i++)
				assign.CarPrefabs[i] = CarPrefab(i, finalExplosion);
			End();
		}

		/// <summary>
		/// The ground under the whole map and a wall round the track, both on the ground layer.
		/// </summary>
		static void BuildTrack(Vector3[] track)
		{
			// An axis-aligned box around every track point. It starts from track[0], so the track
			// must not be empty.
			Vector3 min = track[0], max = track[0];
			foreach (Vector3 p in track)
			{
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
			// The ground is a 4000 by 4000 box, one unit thick, centred at y = -0.5, so its top is
			// at y = 0 whatever the track's size.
			GameObject ground = Root("Ground", new Vector3(0, -0.5f, 0));
			ground.layer = GroundLayer;
			Box(ground, Vector3.zero, new Vector3(4000, 1, 4000));
			Show(ground, "Ground");
			Vector3 center = (min + max) / 2;
			// Adds 60 on each side in x and z. Points running from x -50 to 150 and z 0 to 300
			// give a centre at (50, 150) and a size of 320 by 420. That puts the north wall at z =
			// 360 and the east wall at x = 210. The y of size goes unused.
			Vector3 size = max - min + new Vector3(120, 0, 120);
			// Every wall is 4 high and centred at y = 2, so it stands from the ground's top at 0
			// to 4.
			Wall("WallNorth", new Vector3(center.x, 2, center.z + size.z / 2), new Vector3(size.x, 4, 1));
			Wall("WallSouth", new Vector3(center.x, 2, center.z - size.z / 2), new Vector3(size.x, 4, 1));
			Wall("WallEast", new Vector3(center.x + size.x / 2, 2, center.z), new Vector3(1, 4, size.z));
			Wall("WallWest", new Vector3(center.x - size.x / 2, 2, center.z), new Vector3(1, 4, size.z));
		}

		static void Wall(string name, Vector3 position, Vector3 size)
		{
			GameObject wall = Root(name, position);
			// On the ground layer like the ground itself, so the mask set on
			// CarWillNotFallThroughGround takes in the walls too.
			wall.layer = GroundLayer;
			Box(wall, Vector3.zero, size);
			Show(wall, "Wall");
		}

		static ObjectPool Pool(GameObject prefab)
		{
			// Only the prefab is set on each pool.
			return new ObjectPool { prefab = prefab };
		}

		static GameObject Effect(string name)
		{
			GameObject effect = Root(name, Vector3.zero, false);
			Show(effect, name);
			return effect;
		}

		static GameObject Missile(bool homing)
		{
			// The homing and plain missiles share the "Missile" look and differ in name and
			// isIntelligent. The box collider starts disabled.
			GameObject missile = Root(homing ? "HomingMissile" : "Missile", Vector3.zero, false);
			Show(missile, "Missile");
			Box(missile, Vector3.zero, new Vector3(0.3f, 0.3f, 1), true).enabled = false;
			MissileController controller = missile.AddComponent<MissileController>();
			controller.isIntelligent = homing;
			controller.myTransform = missile.transform;
			return missile;
		}

		static GameObject FinalExplosion()
		{
			GameObject explosion = Root("FinalExplosion", Vector3.zero, false);
			GameObject fire = Child(explosion, "Fire", Vector3.zero);
			Show(fire, "Fire");
			BuringFire burning = fire.AddComponent<BuringFire>();
			burning.BuringFIreMaterial = Blank("Fire");
			// The fire is drawn from the "Fire" material with a grid size of 4.
			burning.gridSize = 4;
			return explosion;
		}

		/// <summary>
		/// A car as the prefab holds it: a computer car, which AssignAllInGameStart turns into the
		/// player's, a computer's or a network player's car.
		/// </summary>
		static GameObject CarPrefab(int index, GameObject finalExplosion)
		{
			// A car is a 2 by 1 by 4 box with a Rigidbody. Only the two front wheels are given, as
			// FrontWheels.
			GameObject car = Root("Car_" + (index + 1), new Vector3(0, 0.5f, 0), false);
			Box(car, Vector3.zero, new Vector3(2, 1, 4));
			car.AddComponent<Rigidbody>();
			car.AddComponent<AudioSource>();
			GameObject body = Child(car, "Body", Vector3.zero);
			MeshRenderer bodyRenderer = Show(body, "CarBody");
			Transform[] wheels = { Child(body, "FL", new Vector3(-1, -0.3f, 1.4f)).transform, Child(body, "FR", new Vector3(1, -0.3f, 1.4f)).transform };
			Child(car, "TargetPoint", new Vector3(0, 0.5f, 0));
			GameObject broken = Child(car, "BrokenCar", Vector3.zero, false);
			Show(broken, "BrokenCar");
			TextMesh nameText = Text(car, "NameText", new Vector3(0, 1.5f, 0));
			GameObject shadow = Child(car, "Shadow", new Vector3(0, -0.45f, 0));
			Show(shadow, "Shadow");

			EachCarProperty property = car.AddComponent<EachCarProperty>();
			// The stats grow with the index: car 0 has acceleration 4, handling 1.5, top speed 40,
			// health 10 and costs 0. Car 9 has 5.8, 2.4, 58, 19 and costs 13500.
			property.minAcceleration = 4 + 0.2f * index;
			property.minHandling = 1.5f + 0.1f * index;
			property.minTopSpeed = 40 + 2 * index;
			property.MaxHealth = 10 + index;
			property.costOfCar = 1500 * index;
			// DamageRenderer gets the body's renderer, the broken-car child, the name text and the
			// shared final explosion.
			DamageRenderer damage = car.AddComponent<DamageRenderer>();
			damage.currentRenderer = bodyRenderer;
			damage.finalExplosionPrefab = finalExplosion;
			damage._BrokenCar = broken;
			damage.myNameText = nameText;
			CarControllerv2NPC controller = car.AddComponent<CarControllerv2NPC>();
			controller.carBody = body;
			controller.FrontWheels = wheels;
			car.AddComponent<NPCShooter>();
			car.AddComponent<ShadowCastor>().ShadowPlane = shadow.transform;
			// Only the last prefab, index 9, gets the trailer. It sits 5 units behind, is jointed
			// to the car, and is handed to the controller as TruckTrailer.
			if (index == NumberOfCarPrefabs - 1)
			{
				// The truck pulls a trailer.
				GameObject trailer = Child(car, "Trailer", new Vector3(0, 0, -5));
				Show(trailer, "Trailer");
				trailer.AddComponent<Rigidbody>();
				CustomJoint joint = trailer.AddComponent<CustomJoint>();
				joint.ConnectedBody = car.transform;
				joint.RotationSpeed = 3;
				controller.TruckTrailer = trailer.transform;
			}
			return car;
		}

		static void PowerUp(GameObject rest, string name, PowersForPlayerOnly.PowerType type, Vector3 at)
		{
			// Raised 1 unit above its track point, with a 6 by 3 by 6 box given the same true
			// argument as the missile's.
			GameObject power = Child(rest, "Power" + name, at + new Vector3(0, 1, 0));
			Show(power, "Power" + name);
			Box(power, Vector3.zero, new Vector3(6, 3, 6), true);
			power.AddComponent<PowersForPlayerOnly>().powerType = type;
		}

		/// <summary>
		/// The on-screen controls: touch zones, ammo bars and the reset hint's place.
		/// </summary>
		static GameObject MatchControls(Camera uiCamera)
		{
			GameObject controls = UIRoot("GameControls");
			GameControlsUI ui = controls.AddComponent<GameControlsUI>();
			ui.uiCamera = uiCamera;
			// The shoot zones sit on the right, with their ammo loaders 2 units to their left.
			// Reset, brake, pause and rear view sit on the left at x = -7.
			ui.ShootPrimaryBtn = Zone(controls, "ShootPrimary", new Vector3(7, -3, 0));
			ui.ShootSecondaryBtn = Zone(controls, "ShootSecondary", new Vector3(7, -0.5f, 0));
			ui.LoaderPrimary = Child(controls, "LoaderPrimary", new Vector3(5, -3, 0));
			ui.LoaderSecondary = Child(controls, "LoaderSecondary", new Vector3(5, -0.5f, 0));
			ui.ResetBtn = Zone(controls, "Reset", new Vector3(-7, -0.5f, 0)).transform;
			ui.BrakeBtn = Zone(controls, "Brake", new Vector3(-7, -3, 0)).transform;
			ui.PauseBtn = Zone(controls, "Pause", new Vector3(-7, 3.5f, 0)).transform;
			ui.RearViewBtn = Zone(controls, "RearView", new Vector3(-7, 1.5f, 0)).transform;
			Show(Child(controls, "PrimaryAmountParent", new Vector3(3, 4.2f, 0)), "AmmoBar");
			Show(Child(controls, "SecondaryAmountParent", new Vector3(3, 3.7f, 0)), "AmmoBar");
			return controls;
		}

		static GameObject Zone(GameObject controls, string name, Vector3 at)
		{
			GameObject zone = Child(controls, name, at);
			// Every touch zone is scaled up by 1.5 in x and y.
			zone.transform.localScale = new Vector3(1.5f, 1.5f, 1);
			Show(zone, "Control");
			return zone;
		}

		static GameOverSCreen GameOverScreen()
		{
			GameObject screen = UIRoot("GameOver");
			GameOverSCreen s = screen.AddComponent<GameOverSCreen>();
			s.HomeBtn = Button(screen, "Home", Slot(15));
			s.ReplayBtn = Button(screen, "Replay", Slot(17));
			s.Sound_shotGun = Clip("ShotGun");
			s.Sound_rifle = Clip("Rifle");
			// The game-over texts stack downward from y = 3. RaceUI reuses dataText as its own
			// datatext.
			s.dataText = Text(screen, "Data", new Vector3(0, 3, 0));
			s.earnedCoinsText = Text(screen, "Earned", new Vector3(0, 1.5f, 0));
			s.collectCoinsText = Text(screen, "Collected", new Vector3(0, 0.5f, 0));
			s.totalEarnesCoinsText = Text(screen, "Total", new Vector3(0, -0.5f, 0));
			s.Trophies = Child(screen, "Trophies", new Vector3(5, 2, 0));
			return s;
		}

		static RaceUI RaceUI(GameOverSCreen gameOver, GameObject controls)
		{
			GameObject root = UIRoot("_RaceUI", false);
			RaceUI ui = root.AddComponent<RaceUI>();
			ui.gameOverScreen = gameOver;
			ui.datatext = gameOver.dataText;
			ui.Controls = controls;
			ui.uiOnly = Child(root, "RaceUIOnly", Vector3.zero);
			ui.lapNumberText = Text(ui.uiOnly, "Lap", new Vector3(-3, 4.5f, 0));
			ui.rnkText = Text(ui.uiOnly, "Rank", new Vector3(0, 4.5f, 0));
			// Six rank rows, one per grid slot, 0.5 apart from y = 3 down to 0.5.
			ui.rankListText = new TextMesh[6];
			for (int i = 0; i < 6; i++)
				ui.rankListText[i] = Text(ui.uiOnly, "RankList" + (i + 1), new Vector3(-8, 3 - 0.5f * i, 0));
			return ui;
		}

		static void DeathMatchUI(GameOverSCreen gameOver, GameObject controls)
		{
			GameObject root = UIRoot("DeathMatchUI");
			DeathMatchUI ui = root.AddComponent<DeathMatchUI>();
			ui.gameOverScreen = gameOver;
			ui.controlsObject = controls;
			ui.MainPlayerTeamScoreText = Text(root, "MyTeamScore", new Vector3(-1, 4.5f, 0));
			ui.OpponentTeamScoreText = Text(root, "OpponentScore", new Vector3(1, 4.5f, 0));
			ui.playerListParent = Child(root, "PlayerList", Vector3.zero);
			// mainPlayerTeam and opponentPlayerTeam aren't allocated here, so DeathMatchUI must
			// supply arrays of at least three entries. Its own team fills y = 3, 2.5 and 2, and
			// the opponents fill y = 1, 0.5 and 0.
			for (int i = 0; i < 3; i++)
			{
				ui.mainPlayerTeam[i] = Text(ui.playerListParent, "MyTeam" + (i + 1), new Vector3(-8, 3 - 0.5f * i, 0));
				ui.opponentPlayerTeam[i] = Text(ui.playerListParent, "OpponentTeam" + (i + 1), new Vector3(-8, 1 - 0.5f * i, 0));
			}
		}

		static void BossFightUI(GameOverSCreen gameOver, GameObject controls)
		{
			GameObject root = UIRoot("BossFightUI");
			BossFightUI ui = root.AddComponent<BossFightUI>();
			ui.gameOverScreen = gameOver;
			ui.Controls = controls;
			ui.UI = Child(root, "BossUI", Vector3.zero);
			ui.timerText = Text(ui.UI, "Timer", new Vector3(0, 4.5f, 0));
			ui.BossNameText = Text(ui.UI, "BossName", new Vector3(-4, 4.5f, 0));
			// The boss's health bar sits under the boss name at (-4, 4).
			ui.BossHealthBar = Child(ui.UI, "BossHealthBar", new Vector3(-4, 4, 0)).transform;
		}

		static void PauseScreen(Camera uiCamera, GameObject controls)
		{
			GameObject screen = UIRoot("PauseScreen");
			PauseScreen s = screen.AddComponent<PauseScreen>();
			s.uiCamera = uiCamera;
			s.UIControls = controls;
			// The sound toggle's label is a text child of its button, kept so the pause screen can
			// change its wording.
			s.SoundOnOffText = Text(Button(screen, "SoundOnOff", Slot(6)), "Label", Vector3.zero);
			Button(screen, "Resume", Slot(5));
			Button(screen, "Home", Slot(7));
			// Restart is the only button put under its own group object.
			Button(Child(screen, "RestartGrp", Vector3.zero), "Restart", Slot(8));
		}
	}
}
