// The host's part of every level the game goes through: the objects Unity would load from the
// scene, with their components and inspector values. No game logic lives here.
using UnityEngine;
using static StartProgram.SceneKit;

namespace StartProgram
{
	public static partial class Levels
	{
		public const string Intro = "Intro";
		public static readonly string[] MatchLevels = { "MainGameScene", "MainGameScene2", "MainGameScene3" };

		public static void Register()
		{
			Host.RegisterLevel(Intro, BuildIntro);
			Host.RegisterLevel("JunkYard", BuildJunkYard);
			Host.RegisterLevel("LoadingScreen", BuildLoadingScreen);
			for (int i = 0; i < MatchLevels.Length; i++)
			{
				int map = i + 1;
				Host.RegisterLevel(MatchLevels[i], () => BuildMatch(map));
			}
		}

		static void BuildIntro()
		{
			Begin();
			GameObject car = Root("IntroCar", new Vector3(0, 0.5f, -40));
			Show(car, "CarBody");
			AudioSource carAudio = car.AddComponent<AudioSource>();
			carAudio.clip = Clip("carStart");
			CarFollowWayPointAtStartScreen follow = car.AddComponent<CarFollowWayPointAtStartScreen>();
			follow.wayPoints = new Vector3[] { new Vector3(0, 0.5f, 100), new Vector3(150, 0.5f, 250) };

			GameObject path = Root("CutScenePath", Vector3.zero);
			Vector3[] points = { new Vector3(10, 5, -40), new Vector3(15, 4, -20), new Vector3(5, 3, 0) };
			Transform[] pathPoints = new Transform[points.Length];
			for (int i = 0; i < points.Length; i++)
				pathPoints[i] = Child(path, "Point" + (i + 1), points[i]).transform;

			GameObject cameraObject = Root("IntroCamera", new Vector3(0, 6, -60));
			cameraObject.tag = "MainCamera";
			cameraObject.AddComponent<Camera>();
			CutScene cutScene = cameraObject.AddComponent<CutScene>();
			cutScene.path = pathPoints;
			CameraZoom zoom = cameraObject.AddComponent<CameraZoom>();
			SmoothLookAt lookAt = cameraObject.AddComponent<SmoothLookAt>();
			lookAt.target = car.transform;
			lookAt.enabled = false;

			_StoryController story = Root("StoryController", Vector3.zero).AddComponent<_StoryController>();
			story.scriptsToEnable = new MonoBehaviour[] { follow };
			story.cutScene = cutScene;
			story.smtLookAt = lookAt;
			story.cameraZoom = zoom;
			story.carAudio = carAudio;
			End();
		}

		/// <summary>
		/// The materials that show each map, on the loading screen and in the lobby.
		/// </summary>
		public static Material[] MapViews
		{
			get { return new Material[] { Blank("Map1View"), Blank("Map2View"), Blank("Map3View") }; }
		}

		static void BuildLoadingScreen()
		{
			Begin();
			Root("LoadingScreen", Vector3.zero).AddComponent<LoadingScreen>();
			GameObject view = Root("MapView", new Vector3(0, 0, 10));
			Show(view, "Loading");
			view.AddComponent<LoadingScreenMapView>().mats = MapViews;
			GameObject cameraObject = Root("LoadingCamera", Vector3.zero);
			cameraObject.tag = "MainCamera";
			cameraObject.AddComponent<Camera>();
			End();
		}

		/// <summary>
		/// "-All_Guns": the nine weapons, each with its mounting points on every car and its own
		/// damage per shot, seconds between shots and range (a launcher's missile does its own damage).
		/// </summary>
		static GameObject BuildAllGuns()
		{
			GameObject allGuns = Root("-All_Guns", new Vector3(0, -100, 0));
			// Guns at the front corners and on a rack at the back, which takes the launchers too, all low
			// enough for a shot or a missile to meet a car ahead. In the garage view of a 1280x720 screen
			// each point lies 34 px or more from every other: past its 28 px drop square and half the 62 px
			// square that picks a mounted weapon, so a drop or a tap aimed at one never takes another.
			Vector3[] primaryPoints = { new Vector3(-0.6f, 0.2f, 1.6f), new Vector3(0.6f, 0.2f, 1.6f), new Vector3(0, 0.4f, -1.6f) };
			Vector3[] secondaryPoints = { new Vector3(-0.9f, 0.4f, -1.6f), new Vector3(0.9f, 0.4f, -1.6f), new Vector3(0, 0.4f, -1.6f) };
			string[] primaryNames = { "Heavy Shooter", "Machine Gun", "Big Shot Gun", "Mini Machine Gun", "Shot Gun", "Turret" };
			string[] secondaryNames = { "Big Missile Launcher", "Missile", "Hand Grenade" };
			// Every shot costs the same ammo: the machine guns spend it fast, the heavy guns slowly. The
			// machine gun reaches well past the 60 within which a computer car, the boss too, opens fire.
			float[] damage = { 3, 1, 6, 0.5f, 3, 1 }, reload = { 0.5f, 0.08f, 1.2f, 0.06f, 0.6f, 0.5f }, range = { 200, 150, 30, 100, 45, 100 };
			float[] launcherReload = { 2, 1, 0.5f };
			for (int i = 0; i < AllWeaponsName.listOfPrimaryWeaponsName.Length; i++)
			{
				WeaponController gun = Weapon(allGuns, AllWeaponsName.listOfPrimaryWeaponsName[i], primaryNames[i], WeaponController.weaponType.Primary, 300 + 100 * i, primaryPoints, new Vector3(0.4f, 0.4f, 0.8f));
				gun.damage = damage[i];
				gun.reloadTime = reload[i];
				gun.range = range[i];
			}
			for (int i = 0; i < AllWeaponsName.listOfSecondaryWeaponsName.Length; i++)
				Weapon(allGuns, AllWeaponsName.listOfSecondaryWeaponsName[i], secondaryNames[i], WeaponController.weaponType.Secondary, 600 + 200 * i, secondaryPoints, new Vector3(0.5f, 0.4f, 0.8f)).reloadTime = launcherReload[i];
			return allGuns;
		}

		static WeaponController Weapon(GameObject allGuns, string name, string displayName, WeaponController.weaponType type, int cost, Vector3[] points, Vector3 size)
		{
			GameObject w = Child(allGuns, name, Vector3.zero);
			Show(w, "Weapon");
			WeaponController wc = w.AddComponent<WeaponController>();
			wc.WeaponType = type;
			wc.Cost = cost;
			wc.myProperties = new WeaponProperties { Name = displayName };
			wc.SizeOfWholeWeapon = new Bounds(Vector3.zero, size);
			wc.homingMissiles = name == "BigMissileLauncher";
			wc.weaponPosData = new WeaponPositionData[12];
			for (int car = 0; car < wc.weaponPosData.Length; car++)
				wc.weaponPosData[car] = new WeaponPositionData { ListOfPoints = points };
			if (name == "Turret")
			{
				Child(w, "AimPoint", new Vector3(0, 0, 0.5f));
				GameObject muzzle = Child(w, "Muzzle", new Vector3(0, 0, 0.6f));
				IntelligentTurret turret = w.AddComponent<IntelligentTurret>();
				turret.delayBetweenHit = 1f;
				turret.Power = 1;
				turret.ParticlePoolIndex = 5;
				turret.MaxMinYAngle = new Vector2(0, 360);
				turret.MaxMinXAngle = new Vector2(0, 360);
				turret.Muzzel = Show(muzzle, "Muzzle");
				turret.Muzzel.enabled = false;
				// Only a mounted turret aims: WeaponController switches it on for a car.
				turret.enabled = false;
			}
			return wc;
		}
	}
}
