// The match levels (MainGameScene, 2 and 3) and their leaderboards: jobs J12 to J25.
using System.Linq;
using StartProgram;
using UnityEngine;
using Xunit;
using static LeaderBoardElementsManager;

/// <summary>
/// Each test gets a reset engine, its own prefs file and the game's statics from GameTest. The
/// helpers below read the live match through AssignAllInGameStart.Instance, so they only work once
/// StartMatch or a level load has created that match.
/// </summary>
public class MatchTests : GameTest
{
	// Map 1's lap checkpoints, at a car's height.
	static readonly Vector3[] Checkpoints = { new Vector3(0, 0.5f, 250), new Vector3(200, 0.5f, 250), new Vector3(200, 0.5f, -50), new Vector3(0, 0.5f, -50) };
	/// <summary>
	/// Path prefixes for the objects of each match UI, joined to child names for Device.TextOf and
	/// GameObject.Find. For example, Race + "Lap" gives "_RaceUI/RaceUIOnly/Lap".
	/// </summary>
	const string Race = "_RaceUI/RaceUIOnly/", Boss = "BossFightUI/BossUI/", Team = "DeathMatchUI/", Over = "GameOver/";
	/// <summary>
	/// A saved car stored under "LastCar" before the menu starts, so that the match builds this car
	/// instead of the default one. J12, J15 and J24 depend on it.
	/// </summary>
	const string TurretCar = "You\n9\nMyCar\n1\n1\n9\n3\n0\nTurret}0,0.4,0.4^";

	/// <summary>
	/// Read again on every use. After Replay or Restart another instance takes its place, and J20
	/// and J21 check that with NotSame.
	/// </summary>
	static AssignAllInGameStart Match => AssignAllInGameStart.Instance;
	/// <summary>
	/// Looked up by name on each call, so it finds the player's car again after a level reload. If
	/// no object named "Car" exists, GameObject.Find gives null and the .transform access fails.
	/// </summary>
	static Transform Car => GameObject.Find("Car").transform;
	/// <summary>
	/// The computer car at index i of NPCList, found through the match's ID-to-transform table. J12
	/// checks that this transform is named after the same ID.
	/// </summary>
	static Transform Npc(int i) => Match.IdtoTransform[MultiplayerLogic.NPCList[i].ID];
	static DamageRenderer Damage(Transform car) => car.GetComponent<DamageRenderer>();
	static T Of<T>(Transform car) where T : Component => car.GetComponent<T>();
	static bool Shows(string path) => GameObject.Find(path) != null;
	/// <summary>
	/// Transform.Find matches children whether they are active or not, and this helper reports the
	/// child's own activeSelf flag. A missing child gives null from Find, so .gameObject throws.
	/// </summary>
	static bool Shows(Transform car, string child) => car.Find(child).gameObject.activeSelf;

	/// <summary>
	/// Damage is delivered through SendMessage "AquireDamage", the way the game does it. The
	/// attacker's ID comes from TransformToID, so an attacker missing from that table makes the
	/// lookup fail. J16 and J18 rely on the attacker being credited for kills and coins.
	/// </summary>
	static void Hit(Transform victim, Transform by, float damage)
	{
		victim.SendMessage("AquireDamage", new DamageData(by, damage, Match.TransformToID[by]));
	}

	// The cars stand at that point for 0.7 s, long enough for the lap checks to see them.
	static void Visit(Vector3 at, params Transform[] cars)
	{
		// All the cars are placed before a single run, so they stand at the checkpoint during the
		// same frames. Their position is set only once, so unpaused cars can drive away, which is
		// why the ranking tests pause first.
		foreach (Transform car in cars)
			car.position = at;
		Device.Run(0.7f);
	}

	// The car is put back at that point on every frame for that long.
	static void Hold(Transform car, Vector3 at, float seconds)
	{
		// Device.Frame sits in the loop's increment, so the position is set before each frame
		// advances. The count is the smallest whole number of frames not below seconds /
		// FrameTime. For example, with a frame time of 0.05, 1.6 s gives 32 frames.
		for (int i = 0; i < seconds / Device.FrameTime; i++, Device.Frame())
			car.position = at;
	}

	// The car is kept that far in front of the player's car, facing as it does, for that long.
	static void Ahead(Transform car, float distance, float seconds)
	{
		// Car is read again each frame, so the target follows the moving player's car. Copying its
		// rotation keeps the target squarely in the line of fire.
		for (int i = 0; i < seconds / Device.FrameTime; i++, Device.Frame())
		{
			car.position = Car.position + Car.forward * distance;
			car.rotation = Car.rotation;
		}
	}

	/// <summary>
	/// DeltaAngle(0, y) maps the euler yaw into -180..180, so a slight left turn reads as negative
	/// rather than near 360. For example, a yaw of 350 gives -10.
	/// </summary>
	static float Heading(Transform car) => Mathf.DeltaAngle(0, car.eulerAngles.y);

	/// <summary>
	/// Both vectors are normalized, so the dot product is the cosine of the angle between them. For
	/// 10 degrees the dot must exceed about 0.985. A zero vector normalizes to zero, giving a dot
	/// of 0, so Facing is false for any small tolerance.
	/// </summary>
	static bool Facing(Vector3 forward, Vector3 to, float degrees) => Vector3.Dot(forward.normalized, to.normalized) > Mathf.Cos(degrees * Mathf.Deg2Rad);

	/// <summary>
	/// Each reported score becomes "board=value", in the order reportedScores enumerates them. J23
	/// compares whole arrays, so that order matters.
	/// </summary>
	static string[] Reported => GPGSocial.reportedScores.Select(s => s.Key + "=" + s.Value).ToArray();

	/// <summary>
	/// Team scores show as two digits, and "07" parses to 7. Text that is not a number throws
	/// FormatException.
	/// </summary>
	static int Number(string path) => int.Parse(Device.TextOf(path));

	[Fact]
	public void J12_MatchGridsTheUpgradedCarsAndStartsThemAfterFiveSeconds()
	{
		// Stored before the junkyard starts, so the menu's last car is TurretCar.
		PlayerPrefs.SetString("LastCar", TurretCar);
		StartJunkYard();
		Device.Tap("Race");
		Device.Tap("map1");
		Assert.True(Device.RunUntilLevel("MainGameScene", 1));
		// After 0.2 s the grid is checked. The player is in slot 0, the computer cars are in slots
		// 1 to 5, and their controllers are still off.
		Device.Run(0.2f);
		Assert.Equal("Player", Car.tag);
		Assert.Equal(Levels.GridSlots[0], Car.position);
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(MultiplayerLogic.NPCList[i].ID, Npc(i).name);
			Assert.Equal(Levels.GridSlots[i + 1], Npc(i).position);
			Assert.False(Of<CarControllerv2NPC>(Npc(i)).enabled);
		}
		// Car 10 (health 19) at armor 9, engine 1, primary ammo 3.
		Assert.Equal(190, Damage(Car).MaxHealth);
		// The third argument compares the floats rounded to 3 decimal places.
		Assert.Equal(11.6f, Of<EachCarProperty>(Car).minAcceleration, 3);
		Assert.Equal(40, Of<EachCarProperty>(Car).maxPrimaryAmmo);
		// The single primary weapon hangs under the car's Body, not under the car's root.
		Assert.Same(Car.Find("Body"), Of<MainPlayerShooter>(Car).primaryWeapons.Single().transform.parent);
		Assert.True(Shows("CameraLoader"));
		// The loader is gone 2.2 s after the load and the "Be Ready" message shows.
		Device.Run(2);
		Assert.False(Shows("CameraLoader"));
		Assert.Equal("<color=red>Be Ready</color>\nGame Will Begin!!", Device.TextOf("Message/MessageText"));
		// The timing runs 0.2 + 2 + 2.7 = 4.9 s with the player still held, then 5.2 s with it
		// driving. This brackets the five-second start.
		Device.Run(2.7f);
		Assert.False(Of<CarControllerv2>(Car).enabled);
		Device.Run(0.3f);
		Assert.True(Of<CarControllerv2>(Car).enabled);
		// The last computer car is released together with the player.
		Assert.True(Of<CarControllerv2NPC>(Npc(4)).enabled);
		Assert.Equal("<color=red>Car Ready</color>\nWait for Weapons!!", Device.TextOf("Message/MessageText"));
		NoExceptions();
	}

	[Fact]
	public void J12_MatchNotLoadedFromTheMenuGoesBackToJunkYard()
	{
		// Loaded directly, with isLoadedFromJunkyard left false by the GameTest constructor,
		// instead of through the menu.
		Application.LoadLevel("MainGameScene2");
		Assert.True(Device.RunUntilLevel("JunkYard", 1));
		NoExceptions();
	}

	[Fact]
	public void J13_CarReachesTopSpeed_SteersByTilt_BrakesByTouch_GlancesOffWalls()
	{
		StartMatch("Race", 1);
		CarControllerv2 control = Of<CarControllerv2>(Car);
		Device.Run(5);
		// After five seconds of full throttle the speed sits exactly at the top speed of 40.
		Assert.Equal(40, control.speedOfMovement);
		// A tilt of 0.05 turns nothing, so the heading stays 0 to 3 decimals. A tilt of 0.5 turns
		// right by 5 to 90 degrees in half a second, and the opposite tilt for a second brings the
		// heading back by more than 5 degrees.
		Host.SetAcceleration(new Vector3(0.05f, 0, 0));
		Device.Run(0.5f);
		Assert.Equal(0, Heading(Car), 3);
		Host.SetAcceleration(new Vector3(0.5f, 0, 0));
		Device.Run(0.5f);
		float right = Heading(Car);
		Assert.InRange(right, 5, 90);
		Host.SetAcceleration(new Vector3(-0.5f, 0, 0));
		Device.Run(1);
		Assert.True(Heading(Car) < right - 5);
		Host.SetAcceleration(Vector3.zero);
		float speed = control.speedOfMovement;
		for (int i = 0; i < 50; i++)
			Device.Touch("Brake", TouchPhase.Stationary);
		// The brake takes twice the acceleration (4) while the engine adds it.
		Assert.InRange(control.speedOfMovement, speed - 4.5f, speed - 3.5f);
		// North-east, 15 short of map 1's north wall (z 410): the glance costs speed and turns east.
		speed = control.speedOfMovement;
		Car.position = new Vector3(100, 0.5f, 395);
		Car.eulerAngles = new Vector3(0, 45, 0);
		Device.Run(0.5f);
		// Grazing the wall keeps 30 to 60 percent of the speed. It swings the heading toward east,
		// 70 to 110 degrees, and the car stays inside the wall's z of 410.
		Assert.InRange(control.speedOfMovement, speed * 0.3f, speed * 0.6f);
		Assert.InRange(Heading(Car), 70, 110);
		Assert.True(Car.position.z < 409);
		NoExceptions();
	}

	[Fact]
	public void J13_AirborneCarLosesControlGetsResetHint_ResetGoesToNearestWaypoint()
	{
		StartMatch("Race", 1);
		// Lifted 10 units so the wheels leave the ground.
		Car.position += Vector3.up * 10;
		Device.Run(1);
		float heading = Heading(Car);
		Host.SetAcceleration(new Vector3(0.5f, 0, 0));
		Device.Run(4);
		// While airborne, tilting neither speeds the car up nor turns it.
		Assert.Equal(0, Of<CarControllerv2>(Car).speedOfMovement);
		Assert.Equal(heading, Heading(Car));
		// Counted from the lift, the reset arrow is still hidden at 8.5 s and shows by 10 s.
		Device.Run(3.5f);
		Assert.False(Shows("ArrowToR"));
		Device.Run(1.5f);
		Assert.True(Shows("ArrowToR"));
		Vector3[] track = WayPointsData.Instance.WayPoints;
		Vector3 p = Car.position;
		// The nearest waypoint is chosen by x-z Manhattan distance, ignoring height. OrderBy is
		// stable and IndexOf takes the first match, so ties resolve to the earliest waypoint.
		int nearest = System.Array.IndexOf(track, track.OrderBy(w => Mathf.Abs(w.x - p.x) + Mathf.Abs(w.z - p.z)).First());
		Device.Touch("Reset", TouchPhase.Ended);
		// Reset places the car 1 unit above that waypoint, facing within 1 degree toward the next
		// one. The modulo wraps the last waypoint round to index 0.
		Assert.Equal(track[nearest] + Vector3.up, Car.position);
		Assert.True(Facing(Car.forward, track[(nearest + 1) % track.Length] - track[nearest], 1));
		Assert.False(Shows("ArrowToR"));
		NoExceptions();
	}

	[Fact]
	public void J14_ComputerCarsFollowTheWaypointLoopWithinTheirOffset()
	{
		StartMatch("Race", 1);
		Vector3[] w = WayPointsData.Instance.WayPoints;
		// Twenty one-second samples of every computer car.
		for (int second = 0; second < 20; second++)
		{
			Device.Run(1);
			for (int i = 0; i < 5; i++)
			{
				CarControllerv2NPC npc = Of<CarControllerv2NPC>(Npc(i));
				// Point a is the previous waypoint and b the current one. When the current index
				// is 0, (0 + Length - 1) % Length wraps to the last waypoint.
				Vector3 a = w[(npc.CurrentIndexOfWayPoint + w.Length - 1) % w.Length], b = w[npc.CurrentIndexOfWayPoint];
				// Dropping the height leaves only the car's ground position.
				Vector3 p = Npc(i).position - Vector3.up * Npc(i).position.y;
				// Projecting onto segment a-b and clamping t to 0..1 gives the segment's nearest
				// point. The car must stay within 16 of it.
				float t = Mathf.Clamp01(Vector3.Dot(p - a, b - a) / (b - a).sqrMagnitude);
				Assert.True(Vector3.Distance(p, a + (b - a) * t) < 16);
				Assert.True(npc.speedOfMovement <= npc.carProperties.topSpeed);
			}
		}
		// After 20 s every computer car has reached at least waypoint 4.
		Assert.All(MultiplayerLogic.NPCList, c => Assert.True(Of<CarControllerv2NPC>(Match.IdtoTransform[c.ID]).CurrentIndexOfWayPoint >= 4));
		NoExceptions();
	}

	[Fact]
	public void J14_StoppedComputerCarRespawnsAtItsPreviousWaypoint()
	{
		StartMatch("Race", 1);
		CarControllerv2NPC npc = Of<CarControllerv2NPC>(Npc(0));
		Device.Run(2);
		// Lifted 30 units, the car stalls, and its speed is 0 six seconds later.
		Npc(0).position += Vector3.up * 30;
		Device.Run(6);
		Assert.Equal(0, npc.speedOfMovement);
		int index = npc.CurrentIndexOfWayPoint;
		// Waits up to 400 frames for the respawn to bring the car below a height of 2.
		for (int i = 0; i < 400 && Npc(0).position.y > 2; i++)
			Device.Frame();
		Vector3[] w = WayPointsData.Instance.WayPoints;
		// The respawn uses the waypoint before the one the car was heading for, plus 1 unit up. It
		// faces from there toward the waypoint after the current one, skipping the current one.
		Assert.Equal(w[index - 1] + Vector3.up, Npc(0).position);
		Assert.True(Facing(Npc(0).forward, w[index + 1] - w[index - 1], 1));
		NoExceptions();
	}

	[Fact]
	public void J14_SpeedBreakersCapComputerCars_AttackersTurnToTheirTarget()
	{
		StartMatch("DeathMatch", 2);
		CarControllerv2NPC npc = Of<CarControllerv2NPC>(Npc(0));
		Vector3[] w = WayPointsData.Instance.WayPoints;
		// Held at one third of the loop so the car starts its run in the slow zone. None of the 50
		// following frames goes over 20.
		Hold(Npc(0), w[w.Length / 3], 1.6f);
		float fastest = 0;
		for (int i = 0; i < 50; i++, Device.Frame())
			fastest = Mathf.Max(fastest, npc.speedOfMovement);
		Assert.True(fastest <= 20);
		// fastest is not reset, but the first stretch stayed at or under 20. So the later reading
		// over 20 must come from the stretch at two thirds of the loop.
		Hold(Npc(0), w[2 * w.Length / 3], 1.6f);
		for (int i = 0; i < 150; i++, Device.Frame())
			fastest = Mathf.Max(fastest, npc.speedOfMovement);
		Assert.True(fastest > 20);
		// Paused, the cars stand still but still turn to the cars they attack.
		Device.Touch("Pause", TouchPhase.Ended);
		Device.Run(3);
		for (int i = 0; i < 5; i++)
		{
			// The direction is flattened to x-z, so height differences between the cars do not
			// matter for the 10-degree check.
			Vector3 to = Of<CarControllerv2NPC>(Npc(i)).TargetToShoot.position - Npc(i).position;
			Assert.True(Facing(Npc(i).forward, new Vector3(to.x, 0, to.z), 10));
		}
		NoExceptions();
	}

	[Fact]
	public void J15_GunsAndMissilesHitTheCarAhead_AmmoAndBarsGoDown()
	{
		StartMatch("Race", 1);
		// Another 3.5 s passes so that the weapons are ready, as the message shows.
		Device.Run(3.5f);
		Assert.Equal("<color=red>Weapons Ready!!</color>\nBattle Starts!!", Device.TextOf("Message/MessageText"));
		MainPlayerShooter shooter = Of<MainPlayerShooter>(Car);
		DamageRenderer target = Damage(Npc(0));
		// Puts the target 20 ahead just before the first shot.
		Ahead(Npc(0), 20, 0.02f);
		float health = target.Health;
		Device.Touch("ShootPrimary", TouchPhase.Stationary);
		// Two machine guns, 1 each.
		Assert.Equal(health - 2, target.Health);
		// One touch of each trigger costs 0.2 primary ammo and 0.4 secondary ammo, from 10 each.
		Assert.Equal(9.8f, shooter.primaryAmmo, 3);
		Device.Touch("ShootSecondary", TouchPhase.Stationary);
		Assert.Equal(9.6f, shooter.secondaryAmmo, 3);
		// Held 30 ahead for half a second so the missile arrives. The total loss of 5 is 2 from
		// the guns plus 3 from the missile.
		Ahead(Npc(0), 30, 0.5f);
		Assert.Equal(health - 5, target.Health);
		Assert.NotNull(Npc(0).Find("MissileImpact(Clone)"));
		// The missile object is gone once it has hit.
		Assert.Empty(Object.FindObjectsOfType(typeof(MissileController)));
		Device.Run(1);
		// The ammo bars shrink in proportion: 9.8 of 10 leaves the primary bar between 0.98 and
		// 0.999.
		Assert.InRange(GameObject.Find("PrimaryAmountParent").transform.localScale.x, 0.98f, 0.999f);
		Assert.InRange(GameObject.Find("SecondaryAmountParent").transform.localScale.x, 0.96f, 0.999f);
		NoExceptions();
	}

	[Fact]
	public void J15_MissingWeaponButtonsHide_TurretAndBossShoot()
	{
		PlayerPrefs.SetString("LastCar", TurretCar);
		StartMatch("BossFight", 1);
		// This car has no secondary weapon, so its button and loader are hidden.
		Assert.False(Shows("GameControls/ShootSecondary"));
		Assert.False(Shows("GameControls/LoaderSecondary"));
		Assert.True(Shows("GameControls/ShootPrimary"));
		DamageRenderer boss = Damage(Npc(0)), player = Damage(Car);
		Device.Run(4);
		Assert.True(player.Health < player.MaxHealth);
		Assert.Contains(Host.ClipsPlayedAtPoint, c => c.name == "BulletOneShot");
		// Paused, the cars stand still while the turret turns to the boss and fires.
		Device.Touch("Pause", TouchPhase.Ended);
		// The boss only loses health while everything else stands paused, so the damage comes from
		// the turret firing on its own.
		Device.Run(4);
		Assert.True(boss.Health < boss.MaxHealth);
		NoExceptions();
	}

	[Fact]
	public void J16_KillPaysTheBonus_WreckRevivesAfterSevenSeconds()
	{
		StartMatch("Race", 1);
		Transform npc = Npc(0);
		DamageRenderer damage = Damage(npc);
		// A quarter of the maximum health sets the shader's _Factor to 0.25, the fraction of
		// health lost.
		Hit(npc, Car, damage.MaxHealth / 4);
		Assert.Equal(0.25f, damage.currentMaterial.GetFloat("_Factor"), 3);
		Hit(npc, Car, damage.MaxHealth);
		Assert.Equal("Destruction Bonus!!\n500 Coins", Device.TextOf("Message/MessageText"));
		Assert.Equal(500, CoinsManager.NumberOfCoinsCollected);
		Assert.Equal(1, AssignAllInGameStart.nummberOfCarsDestroyed);
		// A wreck moves to layer 12 and swaps Body for BrokenCar, and a revival puts it back on
		// layer 9.
		Assert.Equal(12, npc.gameObject.layer);
		Assert.False(Shows(npc, "Body"));
		Assert.True(Shows(npc, "BrokenCar"));
		Assert.NotNull(npc.Find("CarExplosion(Clone)"));
		Assert.True(MainCameraShaker.Instance.enabled);
		// Hitting the wreck again adds no coins, so the bonus is paid once per kill.
		Hit(npc, Car, damage.MaxHealth);
		Assert.Equal(500, CoinsManager.NumberOfCoinsCollected);
		// The camera shake stops by 1.1 s. The wreck stays at 6.8 s and revives by 7.1 s with full
		// health and a _Factor of 0.
		Device.Run(1.1f);
		Assert.False(MainCameraShaker.Instance.enabled);
		Device.Run(5.7f);
		Assert.True(Shows(npc, "BrokenCar"));
		Device.Run(0.3f);
		Assert.Equal(damage.MaxHealth, damage.Health);
		Assert.Equal(0, damage.currentMaterial.GetFloat("_Factor"));
		Assert.Equal(9, npc.gameObject.layer);
		Assert.True(Shows(npc, "Body"));
		Assert.False(Shows(npc, "BrokenCar"));
		NoExceptions();
	}

	[Fact]
	public void J16_OnlyPlayerKillsPay_WreckedPlayerGetsTheLookAtCamera()
	{
		StartMatch("Race", 1);
		// One computer car killing another pays nothing and does not count as a destruction.
		Hit(Npc(0), Npc(1), 1000);
		Assert.Equal(0, CoinsManager.NumberOfCoinsCollected);
		Assert.Equal(0, AssignAllInGameStart.nummberOfCarsDestroyed);
		// When the player's car is wrecked, the follow camera gives way to the look-at camera and
		// player input turns off. All of it comes back by 7.1 s, with the health refilled to 10.
		Hit(Car, Npc(1), 1000);
		Assert.False(Match.smtFollow.enabled);
		Assert.True(Match.smtlookAt.enabled);
		Assert.False(AIS.InputX.enabled);
		Assert.False(Shows(Car, "Body"));
		Device.Run(7.1f);
		Assert.True(Match.smtFollow.enabled);
		Assert.False(Match.smtlookAt.enabled);
		Assert.True(AIS.InputX.enabled);
		Assert.True(Shows(Car, "Body"));
		Assert.Equal(10, Damage(Car).Health);
		NoExceptions();
	}

	[Fact]
	public void J17_CheckpointsInOrderThenTheLapLineCountALap()
	{
		StartMatch("Race", 1);
		DamageRenderer player = Damage(Car);
		Device.Run(1);
		// The lap label has two spaces after "Lap".
		Assert.Equal("Lap  1|3", Device.TextOf(Race + "Lap"));
		// A checkpoint visited out of order does not count.
		Visit(Checkpoints[1], Car);
		Assert.Equal(0, player.LapCheckPointCounter);
		foreach (Vector3 checkpoint in Checkpoints)
			Visit(checkpoint, Car);
		Device.Run(1);
		// All four checkpoints count, but the lap only advances once the car crosses the lap line.
		Assert.Equal(4, player.LapCheckPointCounter);
		Assert.Equal("Lap  1|3", Device.TextOf(Race + "Lap"));
		// Over the lap line (z 75) into the first checkpoint.
		Visit(Checkpoints[0], Car);
		// Three seconds later the lap reads 2 of 3 and the player ranks first of 6.
		Device.Run(3);
		Assert.Equal("Lap  2|3", Device.TextOf(Race + "Lap"));
		Assert.Equal("Rank 1|6", Device.TextOf(Race + "Rank"));
		Assert.Equal("(1) You", Device.TextOf(Race + "RankList1"));
		NoExceptions();
	}

	[Fact]
	public void J17_RanksGoByLapsThenCheckpointsThenDistance()
	{
		StartMatch("Race", 1);
		// Paused, the cars stand where they are put.
		Device.Touch("Pause", TouchPhase.Ended);
		// The expected order from first to last, with the player fifth.
		Transform[] cars = { Npc(4), Npc(3), Npc(2), Npc(1), Car, Npc(0) };
		// These visits leave cars[0] with all four checkpoints, cars[1] with two, cars[2] with
		// one, and the rest with none.
		Visit(Checkpoints[0], cars[0], cars[1], cars[2]);
		Visit(Checkpoints[1], cars[0], cars[1]);
		Visit(Checkpoints[2], cars[0]);
		Visit(Checkpoints[3], cars[0]);
		// A lap, two checkpoints, one checkpoint, then 50, 100 and 130 from the first checkpoint.
		Vector3[] at = { new Vector3(0, 0.5f, 100), new Vector3(200, 0.5f, 150), new Vector3(150, 0.5f, 250),
			new Vector3(0, 0.5f, 200), new Vector3(0, 0.5f, 150), new Vector3(0, 0.5f, 120) };
		for (int i = 0; i < 6; i++)
			cars[i].position = at[i];
		// Waits 3.1 s so the rank list has been refreshed.
		Device.Run(3.1f);
		for (int i = 0; i < 6; i++)
			Assert.Equal("(" + (i + 1) + ") " + Damage(cars[i]).MyName, Device.TextOf(Race + "RankList" + (i + 1)));
		// The player sits at index 4, so it reads rank 5 of 6.
		Assert.Equal("Rank 5|6", Device.TextOf(Race + "Rank"));
		NoExceptions();
	}

	[Fact]
	public void J17_FacingBackFourSecondsWarnsWrongWay()
	{
		StartMatch("Race", 1);
		// At z 150 facing 180 the car points against the lap, whose first checkpoint lies north.
		Car.position = new Vector3(0, 0.5f, 150);
		Car.eulerAngles = new Vector3(0, 180, 0);
		// The warning is hidden at 3.5 s and shows by 5 s. It clears within 0.6 s of turning back.
		Device.Run(3.5f);
		Assert.False(Shows("WrongWay"));
		Device.Run(1.5f);
		Assert.True(Shows("WrongWay"));
		Car.eulerAngles = Vector3.zero;
		Device.Run(0.6f);
		Assert.False(Shows("WrongWay"));
		NoExceptions();
	}

	[Fact]
	public void J18_TeamsListed_KillsScore_TeamkillsScoreForTheOtherTeam()
	{
		StartMatch("DeathMatch", 1);
		// Grid slots 1 to 3 play with the player (layer 9), slots 4 to 6 against (layer 17).
		Transform[] cars = { Car, Npc(0), Npc(1), Npc(2), Npc(3), Npc(4) };
		for (int i = 0; i < 6; i++)
		{
			// Cars 0 to 2 fill MyTeam1 to MyTeam3. Cars 3 to 5 fill OpponentTeam1 to OpponentTeam3
			// through i - 2.
			string list = i < 3 ? "PlayerList/MyTeam" + (i + 1) : "PlayerList/OpponentTeam" + (i - 2);
			Assert.Equal("- " + Damage(cars[i]).MyName, Device.TextOf(Team + list));
			Assert.Equal(i < 3 ? 9 : 17, cars[i].gameObject.layer);
		}
		// Name labels have 0.4 alpha, green for teammates and red for opponents.
		Assert.Equal(new Color(0, 1, 0, 0.4f), Damage(Npc(0)).myNameText.color);
		Assert.Equal(new Color(1, 0, 0, 0.4f), Damage(Npc(2)).myNameText.color);
		int mine = Number(Team + "MyTeamScore"), theirs = Number(Team + "OpponentScore");
		// Killing an opponent scores for the player's team and pays 500.
		Hit(Npc(2), Car, 1000);
		Assert.Equal(mine + 1, Number(Team + "MyTeamScore"));
		Assert.Equal(500, CoinsManager.NumberOfCoinsCollected);
		// A teamkill scores for the other team and pays nothing more.
		Hit(Npc(0), Car, 1000);
		Assert.Equal(theirs + 1, Number(Team + "OpponentScore"));
		Assert.Equal(500, CoinsManager.NumberOfCoinsCollected);
		Assert.Equal("<color=green>You destroyed " + Damage(Npc(2)).MyName + "</color>\n<color=red>Me teamkills "
			+ Damage(Npc(0)).MyName + "</color>\n", Device.TextOf("KillInfo/MessageText"));
		// The kill info background is scaled to fit the two lines of text.
		Assert.Equal(1.552f, GameObject.Find("KillInfo/Bg").transform.localScale.y, 3);
		Device.Run(6.1f);
		// After 6.1 s the kill info is moved up to a height of 10000, out of view.
		Assert.Equal(10000, GameObject.Find("KillInfo").transform.position.y);
		NoExceptions();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void J18_FirstTeamToSevenWins(bool won)
	{
		StartMatch("DeathMatch", 1);
		Transform killer = won ? Car : Npc(2);
		Transform[] victims = won ? new[] { Npc(2), Npc(3), Npc(4) } : new[] { Car, Npc(0), Npc(1) };
		string score = won ? Team + "MyTeamScore" : Team + "OpponentScore";
		// This runs up to 30 rounds of one second each. Where is evaluated lazily inside the
		// foreach, so the score is read again before each hit, and the hits stop as soon as it
		// reaches 7. Wrecked victims pay nothing until they revive.
		for (int i = 0; i < 30 && !Shows(Over + "Data"); i++, Device.Run(1))
			foreach (Transform victim in victims.Where(v => Number(score) < 7))
				Hit(victim, killer, 1000);
		// Scores are shown as two digits.
		Assert.Equal("07", Device.TextOf(score));
		Assert.Equal(won ? "Your\nTeam Won!!\nChampions!!" : "Your\nTeam Lost!!\nTry Hard!!", Device.TextOf(Over + "Data"));
		Assert.Equal(won, Shows(Over + "Trophies"));
		Assert.False(Shows("GameControls"));
		// Coins hold the kill coins plus a 1000 win bonus, and only the kill coins on a loss.
		Assert.Equal((won ? 1000 : 0) + CoinsManager.NumberOfCoinsCollected, PlayerPrefs.GetInt("Coins"));
		// The MostDestructive total is stored only for a win.
		Assert.Equal(won ? 7 : 0, PlayerPrefs.GetInt("MostDestructive"));
		NoExceptions();
	}

	[Fact]
	public void J19_BossIsNamedTimedAndKeptSlower_ItsDeathWins()
	{
		PlayerPrefs.SetString("LastCar", "You\n0\nMyCar\n5\n5\n5\n5\n5\nMachineGun}-0.6,0.2,1.6^MachineGun}0.6,0.2,1.6^Missile}-0.9,0.4,-1.6^");
		StartMatch("BossFight", 1);
		Transform boss = Npc(0);
		DamageRenderer bossDamage = Damage(boss);
		CarControllerv2NPC bossControl = Of<CarControllerv2NPC>(boss);
		// The boss's own name is shown in the boss UI.
		Assert.Equal(bossDamage.MyName, Device.TextOf(Boss + "BossName"));
		// Five below the player's top speed of 40.
		Assert.Equal(35, bossControl.carProperties.topSpeed);
		float fastest = 0;
		// Across 300 frames the boss never goes above its top speed of 35.
		for (int i = 0; i < 300; i++, Device.Frame())
			fastest = Mathf.Max(fastest, bossControl.speedOfMovement);
		Assert.True(fastest <= 35, "the boss ran at " + fastest);
		// The timer counts down from five minutes and still reads 4 minutes 5x seconds.
		Assert.Matches("^00:04:5[0-9]$", Device.TextOf(Boss + "Timer"));
		Transform bar = GameObject.Find(Boss + "BossHealthBar").transform;
		TextMesh timer = GameObject.Find(Boss + "Timer").GetComponent<TextMesh>();
		// The fully upgraded first car's own guns: the player tilts to keep the boss dead ahead, drives
		// straight on while it is behind within 250, and holds fire while it is ahead within the guns' 150.
		for (int i = 0; i < 15000 && Shows("GameControls"); i++)
		{
			// The boss's position in the car's own space: z is ahead and x is to the side.
			Vector3 at = Car.InverseTransformPoint(boss.position);
			Host.SetAcceleration(new Vector3(at.z < 0 && at.magnitude < 250 || at.z > 0 && Mathf.Abs(at.x) < 0.4f ? 0 : Mathf.Sign(at.x) * 0.5f, 0, 0));
			if (at.z > 0 && at.z < 150 && Mathf.Abs(at.x) < 3)
				Device.Touch("ShootPrimary", TouchPhase.Stationary);
			else
				Device.Frame();
		}
		Device.Run(1);
		Assert.Equal(1, bar.localScale.y, 2);
		// The seconds left are read from fields 1 and 2 of "00:MM:SS". For example, "00:03:20"
		// gives 200.
		int left = int.Parse(timer.text.Split(':')[1]) * 60 + int.Parse(timer.text.Split(':')[2]);
		Device.Run(2.1f);
		Assert.Equal("You destroyed\nBoss\nChampion!!", Device.TextOf(Over + "Data"));
		Assert.True(Shows(Over + "Trophies"));
		Device.Run(5);
		Assert.True(Shows(boss, "BrokenCar"));
		// Earned is 500 plus the seconds left, and the stored coins add a further 500 for the
		// kill. The least time stored is 300 minus the seconds left, so 200 left gives 100.
		Assert.Equal(500 + left, Number(Over + "Earned"));
		Assert.Equal(500 + left + 500, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(300 - left, PlayerPrefs.GetInt("LeastTimeTakenToAnnihilateBoss"));
		NoExceptions();
	}

	[Fact]
	public void J19_TimerStopsWhilePaused_RunningOutLoses()
	{
		StartMatch("BossFight", 1);
		Device.Run(1);
		Device.Touch("Pause", TouchPhase.Ended);
		string timer = Device.TextOf(Boss + "Timer");
		Device.Run(3);
		// While paused the timer text does not change.
		Assert.Equal(timer, Device.TextOf(Boss + "Timer"));
		Device.Tap("Resume");
		// Five minutes, on a device of five frames a second.
		for (int i = 0; i < 400 && !Shows(Over + "Data"); i++)
			Host.Run(1, 0.2f);
		// Running out of time ends in a loss, with no trophies and the boss UI hidden.
		Assert.Equal("Time Out!!\nYou lose!", Device.TextOf(Over + "Data"));
		Assert.False(Shows(Over + "Trophies"));
		Assert.False(Shows("BossFightUI/BossUI"));
		Device.Run(2.1f);
		// Nothing is earned on a time-out.
		Assert.Equal("0", Device.TextOf(Over + "Earned"));
		NoExceptions();
	}

	[Theory]
	[InlineData(1, 1000, "1st")]
	[InlineData(2, 500, "2nd")]
	[InlineData(3, 300, "3rd")]
	[InlineData(6, 50, "6th")]
	public void J20_RaceFinishPaysCoinsByRankInSteps_ReplayRestarts(int rank, int coins, string place)
	{
		StartMatch("Race", 1);
		Device.Touch("Pause", TouchPhase.Ended);
		// The rank - 1 computer cars that will finish ahead of the player.
		Transform[] ahead = Enumerable.Range(0, rank - 1).Select(Npc).ToArray();
		// Three laps of the four checkpoints, driven together with the player while the match is
		// paused.
		for (int lap = 0; lap < 3; lap++)
			foreach (Vector3 checkpoint in Checkpoints)
				Visit(checkpoint, ahead.Append(Car).ToArray());
		// The cars ahead finish and go on; the player waits before the line for the ranks.
		Visit(Checkpoints[0], ahead);
		Visit(Checkpoints[1], ahead);
		Device.Run(3);
		// After resuming, the player crosses the line last among the cars that finished.
		Device.Tap("Resume");
		Visit(Checkpoints[0], Car);
		Device.Run(1);
		Assert.Equal("You\nFinished\n" + place, Device.TextOf(Over + "Data"));
		Assert.False(Shows("GameControls"));
		Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
		// FastestRacers is stored as 4 - min(rank, 4). Rank 1 gives 3, rank 3 gives 1, and rank 6
		// gives 0.
		Assert.Equal(4 - Mathf.Min(rank, 4), PlayerPrefs.GetInt("FastestRacers"));
		// Earned, collected and total show two seconds apart.
		foreach (string step in new[] { "Earned " + coins, "Collected 0", "Total " + coins })
		{
			// "Earned 1000" splits into the label name and the value that label shows two seconds
			// later.
			string[] text = step.Split(' ');
			Assert.Equal("", Device.TextOf(Over + text[0]));
			Device.Run(2);
			Assert.Equal(text[1], Device.TextOf(Over + text[0]));
		}
		AssignAllInGameStart match = Match;
		// Replay builds a new match instance and clears the game-over screen.
		Device.Tap("Replay");
		Device.Run(0.5f);
		Assert.NotSame(match, Match);
		Assert.False(Shows(Over + "Data"));
		NoExceptions();
	}

	[Fact]
	public void J21_PauseFreezesTheMatch_SoundHomeRestartResume()
	{
		StartMatch("Race", 1);
		Host.SetAcceleration(new Vector3(0.5f, 0, 0));
		Device.Run(0.5f);
		Host.SetAcceleration(Vector3.zero);
		Device.Touch("Pause", TouchPhase.Ended);
		Assert.True(Shows("PauseScreen"));
		Assert.False(Shows("GameControls"));
		Assert.Equal("Sound On", Device.TextOf("PauseScreen/SoundOnOff/Label"));
		// Snapshots of position, rotation and speed that must hold through two paused seconds.
		Vector3 car = Car.position, npc = Npc(0).position;
		Quaternion turn = Car.rotation;
		float speed = Of<CarControllerv2>(Car).speedOfMovement;
		Device.Run(2);
		Assert.Equal(car, Car.position);
		Assert.Equal(npc, Npc(0).position);
		Assert.Equal((turn, speed), (Car.rotation, Of<CarControllerv2>(Car).speedOfMovement));
		Device.Tap("SoundOnOff");
		Assert.Equal("Sound Off", Device.TextOf("PauseScreen/SoundOnOff/Label"));
		// Turning the sound off sets the listener volume to 0.
		Assert.Equal(0, AudioListener.volume);
		Device.Tap("Home");
		// Home asks for confirmation, and cancelling keeps the match running.
		Assert.Equal("Are you sure you want to abort\n current match", Device.TextOf("DialogBox/Dialog/Message"));
		Device.Tap("DialogBox_CANCEL");
		Assert.False(Shows("DialogBox/Dialog"));
		Device.Tap("Resume");
		Assert.False(Shows("PauseScreen"));
		Assert.True(Shows("GameControls"));
		Device.Run(1);
		// Once resumed, the cars move again: more than 20 units in one second.
		Assert.True(Car.position.z > car.z + 20);
		Assert.True((Npc(0).position - npc).magnitude > 20);
		// Back from the background.
		Host.ApplicationPause(true);
		Device.Frame();
		Assert.False(Shows("PauseScreen"));
		Host.ApplicationPause(false);
		Device.Frame();
		Assert.True(Shows("PauseScreen"));
		AssignAllInGameStart match = Match;
		Device.Tap("Restart");
		Device.Tap("DialogBox_OK");
		Device.Run(0.5f);
		Assert.NotSame(match, Match);
		// After Restart the time scale entry is back to 1.
		Assert.Equal(1, TimeExtended.timeScale[0]);
		NoExceptions();
	}

	[Fact]
	public void J22_EmptyAmmoIsRefilled_PickupsRepairAndBoost_ComeBackAfterTenSeconds()
	{
		StartMatch("Race", 1);
		Device.Run(3.5f);
		MainPlayerShooter shooter = Of<MainPlayerShooter>(Car);
		CarControllerv2 control = Of<CarControllerv2>(Car);
		// Ten rounds at 0.4 a missile; then the launcher stays silent.
		for (int i = 0; i < 1300; i++)
			Device.Touch("ShootSecondary", TouchPhase.Stationary);
		// The secondary ammo runs out at 0.
		Assert.Equal(0, shooter.secondaryAmmo);
		int fired = Host.ClipsPlayedAtPoint.Count(c => c.name == "MissileShot");
		// A further touch plays no MissileShot, so an empty launcher stays silent.
		Device.Touch("ShootSecondary", TouchPhase.Stationary);
		Assert.Equal(fired, Host.ClipsPlayedAtPoint.Count(c => c.name == "MissileShot"));
		// Driving onto the ammo pickup refills the secondary ammo to 10.
		Car.position = GameObject.Find("Rest/PowerFullAmmo").transform.position;
		Device.Frame();
		Assert.Equal(10, shooter.secondaryAmmo);
		// A hit of 6 leaves 4 of the 10 health for the repair pickup to restore.
		Hit(Car, Npc(0), 6);
		Car.position = GameObject.Find("Rest/PowerRepair").transform.position;
		Device.Run(5);
		// A tenth of the full 10 back each second.
		Assert.InRange(Damage(Car).Health, 8.5f, 9.2f);
		// The boost raises the top speed to 60 and widens the view to 70.
		Car.position = GameObject.Find("Rest/PowerBoost").transform.position;
		Device.Frame();
		Assert.Equal(60, control.carProperties.topSpeed);
		Device.Run(3);
		Assert.Equal(70, Camera.main.fieldOfView);
		Assert.Equal(10, Damage(Car).Health);
		Assert.False(FullRepairAnimation.Instance.enabled);
		// The ammo pickup, taken about 9.8 s earlier (5 + 3 + 1.8), is still hidden. It returns by
		// 10.1 s.
		Device.Run(1.8f);
		Assert.False(Shows("Rest/PowerFullAmmo"));
		Device.Run(0.3f);
		Assert.True(Shows("Rest/PowerFullAmmo"));
		Device.Run(2);
		// The boost has worn off by about 7.1 s, and the field of view is back to 60 by about 10.1
		// s.
		Assert.Equal(40, control.carProperties.topSpeed);
		Device.Run(3);
		Assert.Equal(60, Camera.main.fieldOfView);
		NoExceptions();
	}

	[Fact]
	public void J23_SignInUploadsStoredTotals_ShowsTheBoard_LogOut()
	{
		StartJunkYard();
		// The destruction totals add up (2 + 3 = 5). The boss time keeps the smallest of 60, 70
		// and 45.
		SetDestructed(2);
		SetDestructed(3);
		SetFastRacers(1);
		SetFastRacers(5);
		SetLeatTimeBossFight(60);
		SetLeatTimeBossFight(70);
		SetLeatTimeBossFight(45);
		ShowLeaderBoard();
		// With no internet the leaderboard only shows a connection error.
		Assert.Equal("Connection error!!\nIt requires internet connection to work.", Device.TextOf("DialogBox/Dialog/Message"));
		Device.Tap("DialogBox_OK");
		// Online but not signed in, the leaderboard still leaves the user unauthenticated.
		Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		ShowLeaderBoard();
		Assert.False(GPGSocial.user.authenticated);
		GPGSocial.SignInForTest("Racer", "42");
		// Once signed in, opening the leaderboard marks isFirstApp as 999 and uploads the stored
		// totals about two seconds later. The board itself is only shown by tapping LeaderBoard.
		ShowLeaderBoard();
		Assert.True(GPGSocial.user.authenticated);
		Assert.Equal(999, PlayerPrefs.GetInt("isFirstApp"));
		Device.Run(2.1f);
		Assert.Equal(new[] { "MostDestructive=5", "FastestRacers=3", "LeastTimeTakenToAnnihilateBoss=45" }, Reported);
		Assert.Equal(0, GPGSocial.leaderboardShown);
		Device.Tap("GoBack");
		Device.Tap("LeaderBoard");
		Assert.Equal(1, GPGSocial.leaderboardShown);
		// Logging out signs the user out and sets isFirstApp back to 0.
		Device.Tap("LogOut");
		Assert.False(GPGSocial.user.authenticated);
		Assert.Equal(0, PlayerPrefs.GetInt("isFirstApp"));
		NoExceptions();
	}

	[Fact]
	public void J23_ReturningPlayerSignsInAtStart_ScoredBoardsUpload()
	{
		// A returning player who is online signs in when the game starts. Only the FastestRacers
		// total is stored, so it is the only score uploaded.
		PlayerPrefs.SetInt("isFirstApp", 999);
		PlayerPrefs.SetInt("FastestRacers", 2);
		Host.InternetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		GPGSocial.SignInForTest("Racer", "42");
		StartJunkYard();
		Device.Run(2.1f);
		Assert.True(GPGSocial.user.authenticated);
		Assert.Equal(new[] { "FastestRacers=2" }, Reported);
		NoExceptions();
	}

	[Fact]
	public void J24_CameraFollowsBehind_HeightZones_RearView()
	{
		PlayerPrefs.SetString("LastCar", TurretCar);
		StartMatch("Race", 1);
		// Car 10 gets the wider follow camera.
		Assert.Same(Car, Match.smtFollow.target);
		// The follow camera sits more than 15 units behind the car along its forward direction.
		Assert.Equal(18.8f, Match.smtFollow.distance);
		Assert.Equal(8.8f, Match.smtFollow.height);
		Assert.True(Vector3.Dot(Camera.main.transform.position - Car.position, Car.forward) < -15);
		// Around z 300 the follow height drops to 1.5, and at (200, 0.5, 100) it returns to 8.8.
		Car.position = new Vector3(0, 0.5f, 300);
		Device.Run(0.2f);
		Assert.Equal(1.5f, Match.smtFollow.height);
		Car.position = new Vector3(200, 0.5f, 100);
		Device.Run(0.2f);
		Assert.Equal(8.8f, Match.smtFollow.height);
		MainCameraShaker.Instance.Shake();
		Device.Run(0.5f);
		// Turned by over 1 degree from the follow object.
		Assert.True(Vector3.Dot(Camera.main.transform.forward, Match.smtFollow.transform.forward) < 0.9998f);
		// The rear view shows while a finger holds its zone: the camera moves ahead of the braking
		// car.
		Transform rear = GameObject.Find("RearViewCamera").transform;
		// The touches are placed on the screen points of the buttons. SetTouches keeps these
		// fingers down until it is called again.
		Touch brake = new Touch { position = Device.ScreenPoint(GameObject.Find("GameControls/Brake").transform), phase = TouchPhase.Stationary };
		Host.SetTouches(brake, new Touch { position = Device.ScreenPoint(GameObject.Find("GameControls/RearView").transform), phase = TouchPhase.Stationary });
		Device.Run(2);
		// While the rear view zone is held, the rear camera sits ahead of the car. Once released
		// it falls back more than 9 units behind.
		Assert.True(Vector3.Dot(rear.position - Car.position, Car.forward) > 0);
		Host.SetTouches(brake);
		Device.Run(2);
		Assert.True(Vector3.Dot(rear.position - Car.position, Car.forward) < -9);
		NoExceptions();
	}

	[Fact]
	public void J25_NameLabelsFollowAndFaceTheCamera_TrailerFollows()
	{
		StartMatch("BossFight", 1);
		Transform boss = Npc(0);
		Device.Run(2);
		NameTextAlignment[] labels = (NameTextAlignment[])Object.FindObjectsOfType(typeof(NameTextAlignment));
		// Single throws unless exactly one label targets the boss.
		NameTextAlignment label = labels.Single(l => l.Target == boss);
		// The label is not parented and floats 3.5 units above the boss in world space.
		Assert.Null(label.transform.parent);
		Assert.Equal(boss.position + new Vector3(0, 3.5f, 0), label.transform.position);
		Assert.True(Facing(label.transform.forward, Camera.main.transform.position - label.transform.position, 2));
		Assert.Equal(Damage(boss).MyName, label.GetComponentInChildren<TextMesh>().text);
		// The player's own label shows empty text.
		Assert.Equal("", labels.Single(l => l.Target == Car).GetComponentInChildren<TextMesh>().text);
		// The trailer stays within 0.5 of the point 5 units behind the boss in the boss's own
		// space.
		Assert.True(Vector3.Distance(boss.TransformPoint(new Vector3(0, 0, -5)), boss.Find("Trailer").position) < 0.5f);
		NoExceptions();
	}

	[Fact]
	public void J25_EnginePitch_SlowMotion_ShadowColliders_GroundGuard()
	{
		StartMatch("Race", 1);
		Device.Run(5);
		// At speed the engine sound's pitch sits between 1.1 and 1.2.
		Assert.InRange(Of<AudioSource>(Car).pitch, 1.1f, 1.2f);
		TimeSpeedManager.Instance.SetSlowMotion();
		TimeSpeedManager.Instance.DelayRevertToNormal(2);
		// Slow motion holds the time scale at 0.3 at 1.9 s and returns it to 1 by 2.1 s.
		Device.Run(1.9f);
		Assert.Equal(0.3f, Time.timeScale);
		Device.Run(0.2f);
		Assert.Equal(1, Time.timeScale);
		ShadowCastor shadow = Of<ShadowCastor>(Car);
		// Drawing gizmos with find set collects every box collider and clears find.
		shadow.find = true;
		Host.DrawGizmos();
		Assert.False(shadow.find);
		Assert.Equal(Object.FindObjectsOfType(typeof(BoxCollider)).Length, shadow.boxs.Count);
		// The ground guard lifts a sunk car and resets one with no ground under it.
		Car.position = new Vector3(Car.position.x, -3, Car.position.z);
		Device.Run(0.3f);
		Assert.Equal(1, Car.position.y, 3);
		// A car far off the map, at x 3000, is reset within 1 unit of (200, 1, 0).
		Car.position = new Vector3(3000, 0.5f, 0);
		Device.Run(0.3f);
		Assert.True(Vector3.Distance(new Vector3(200, 1, 0), Car.position) < 1);
		NoExceptions();
	}
}
