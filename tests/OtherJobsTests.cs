// J26..J33: the multiplayer lobby and network cars, the intro, material and shader effects, editor
// tools, saved data, the wheel car demo and the start-up log.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using StartProgram;
using UnityEngine;
using Xunit;

public class OtherJobsTests : GameTest
{
	/// <summary>
	/// Name of the lobby screen object. It is both the `SendMessage` target for lobby messages and
	/// the path prefix for finding its children.
	/// </summary>
	const string Lobby = "MultiplayerClientScreen";

	/// <summary>
	/// A peer's id that ranks below (or above) this device's id in the host choice.
	/// </summary>
	static string PeerId(string name, bool belowMe)
	{
		// The id is ranked by the number `GetNumberEquivalent` gives for it. Candidates are
		// compared with this device's number.
		long me = MultiplayerRapidTool.Instance.GetNumberEquivalent(MultiplayerLogic.currentPlayerId);
		// The loop has no upper bound. It returns only once a candidate lands on the requested
		// side of this device's number.
		for (int i = 0; ; i++)
		{
			// The counter changes the id on each try, so its number can change. The name keeps ids
			// from different calls apart.
			string id = name + i + "$123456789012345678";
			// `<` binds tighter than `==`, so this reads `(number < me) == belowMe`. With
			// `belowMe` true, the first id whose number is smaller is taken. With `belowMe` false,
			// the first id whose number is equal or larger is taken.
			if (MultiplayerRapidTool.Instance.GetNumberEquivalent(id) < me == belowMe)
				return id;
		}
	}

	/// <summary>
	/// A peer's message, delivered as the match service does.
	/// </summary>
	static void Deliver(string objectName, string method, string param = null, int times = 1)
	{
		// Each repeat finds the object again, so the target must exist at every send. With `times`
		// 0 nothing is sent.
		for (int i = 0; i < times; i++)
			GameObject.Find(objectName).SendMessage(method, param);
	}

	/// <summary>
	/// Returns the parameters of every recorded outgoing message with this method name, in send
	/// order. The array is empty when none was sent.
	/// </summary>
	static string[] Sent(string method)
	{
		// Other tests clear `sentMessages` to count only later traffic, so these results cover
		// whatever the record holds at the time of the call.
		return GameCenterMultiplayerBinding.sentMessages.Where(m => m.methodName == method).Select(m => m.param).ToArray();
	}

	/// <summary>
	/// The menu, where the store answers paid: MultiPlayer, Yes, MultiPlayer sends this device's id
	/// and waits for a match. The peers' ids arrive (each twice); the lobby waits for the last one,
	/// then shows.
	/// </summary>
	string[] JoinLobby(int peersBelowMe, int peersAboveMe = 0)
	{
		PlayerPrefs.SetInt("DoRate", 0);
		InAppBilling.AnswerPaidForTest(true);
		StartJunkYard();
		Device.Tap("GoBack");
		// The first MultiPlayer tap only opens the purchase dialog. A frame passes after its OK
		// before the second tap, which is the one that sends the id.
		Device.Tap("MultiPlayer");
		Device.Tap("DialogBox_OK");
		Device.Frame();
		Device.Tap("MultiPlayer");
		Device.Frame();
		Assert.True(GameObject.Find("WaitMessage"));
		// Exactly one id request has gone out, and it carries this device's own id.
		Assert.Equal(new[] { MultiplayerLogic.currentPlayerId }, Sent("GetOpponentsId"));
		// The first `peersBelowMe` ids rank below this device and the rest rank above. For
		// example, `JoinLobby(2, 1)` yields Peer0x… and Peer1x… below and Peer2x… above.
		string[] ids = Enumerable.Range(0, peersBelowMe + peersAboveMe).Select(i => PeerId("Peer" + i + "x", i < peersBelowMe)).ToArray();
		// The ids are registered as connected before any of them is delivered.
		GameCenterMultiplayerBinding.connectedPlayerIds.AddRange(ids);
		for (int i = 0; i < ids.Length; i++)
		{
			// Just before the last id arrives, a wait longer than the lobby's delay still shows no
			// lobby. This proves the lobby waits for every peer's id and not only for time.
			if (i == ids.Length - 1)
			{
				Device.Run(2.1f);
				Assert.Null(GameObject.Find(Lobby));
			}
			// Each id arrives twice, so the duplicate must not count as a second peer.
			Deliver("MultiplayerLogic", "GetOpponentsId", ids[i], 2);
		}
		Device.Run(2.1f);
		Assert.True(GameObject.Find(Lobby));
		return ids;
	}

	/// <summary>
	/// This device hosts a death match on map 1 with one peer, "Ann", until the cars have started.
	/// </summary>
	string HostMatchWithAnn()
	{
		// One peer ranks below this device, so this device holds host control.
		string ann = JoinLobby(1)[0];
		Device.Tap("VoteDeathMatch");
		Deliver(Lobby, "Remote_SendDeathMatchVote");
		// Each vote stage needs this long to pass before its result shows; the map stage gets 3.1
		// s.
		Device.Run(2.1f);
		Device.Tap("VoteMap1");
		Deliver(Lobby, "Remote_VoteMap1");
		Device.Run(3.1f);
		// The int constructor sets `CarIndex`, as the client test below relies on.
		Cardata annCar = new Cardata(2);
		annCar.ID = ann;
		annCar.playerName = "Ann";
		// The peer's car arrives in its text form, the same form `AddMPPlayer` carries outward.
		Deliver("MultiplayerLogic", "AddMPPlayer", annCar.ToStringFormat());
		Device.Tap("Ready");
		Deliver(Lobby, "Remote_ImReady", "Ann");
		// Map 1 loads `MainGameScene`; the first lobby test shows map 3 loading `MainGameScene3`.
		Assert.True(Device.RunUntilLevel("MainGameScene", 2.2f));
		// Six more seconds pass so that the match is running before the caller starts checking
		// cars.
		Device.Run(6);
		return ann;
	}

	[Fact]
	public void J26_LobbyVotesTypeAndMapThenLoadsTheMatchWhenAllAreReady()
	{
		// Two peers rank below, so this device hosts and three players vote, which gives the "out
		// of 3" counts.
		JoinLobby(2);
		Assert.True(MultiplayerLogic.hasSuperControl);
		Assert.Equal("0 out of 3 Votes", Device.TextOf(Lobby + "/VoteGameType/RaceVotes"));
		Device.Tap("HelpClose");
		Assert.Null(GameObject.Find(Lobby + "/QuickHelp/HelpClose"));
		Device.Tap("QuickHelp");
		Assert.True(GameObject.Find(Lobby + "/QuickHelp/HelpClose"));
		Device.Tap("HelpClose");
		Device.Tap("Disconnect");
		Assert.Equal("Are you sure you want to\ndisconnect from game?", Device.TextOf("DialogBox/Dialog/Message"));
		Device.Tap("DialogBox_CANCEL");
		Assert.Null(GameObject.Find("DialogBox/Dialog"));
		// The second tap on the same vote is not counted again; the count stays at 1.
		Device.Tap("VoteRace");
		Device.Tap("VoteRace");
		Assert.Equal("1 out of 3 Votes", Device.TextOf(Lobby + "/VoteGameType/RaceVotes"));
		// Once this device has voted, the other type's button shows no label text.
		Assert.Null(Device.TextOf(Lobby + "/VoteGameType/VoteDeathMatch/Label"));
		// Two death match votes against one race vote form a majority, so no draw is needed.
		Deliver(Lobby, "Remote_SendDeathMatchVote", null, 2);
		Device.Run(2.1f);
		Assert.Equal("Game Type ::  DeathMatch", Device.TextOf(Lobby + "/Result"));

		Device.Tap("viewMap2");
		Assert.Equal("Map2View", GameObject.Find(Lobby + "/MapViewPanel/MapView").GetComponent<Renderer>().sharedMaterial.name);
		Device.Tap("MapClose");
		Assert.Null(GameObject.Find(Lobby + "/MapViewPanel"));
		// This device's map 2 vote loses to the peers' two map 3 votes.
		Device.Tap("VoteMap2");
		Assert.Equal("1 out of 3 Votes", Device.TextOf(Lobby + "/VoteMap/Map2Votes"));
		Deliver(Lobby, "Remote_VoteMap3", null, 2);
		Device.Run(3.1f);
		Assert.Equal("Game Type ::  DeathMatch\nMap Theme :: FrostBite Track", Device.TextOf(Lobby + "/Result"));
		Assert.Equal("Players Connected 0 out of 3", Device.TextOf(Lobby + "/PlayersConnected/HeadLine"));

		// Two of the three players are ready after the wait, and the level has still not changed.
		// Loading needs all three.
		Device.Tap("Ready");
		Deliver(Lobby, "Remote_ImReady", "Ann");
		Device.Run(2.1f);
		Assert.Equal("JunkYard", Application.loadedLevelName);
		Deliver(Lobby, "Remote_ImReady", "Bob");
		Assert.Equal("<color=yellow>You</color> Joined\n<color=yellow>Ann</color> Joined\n<color=yellow>Bob</color> Joined\n", Device.TextOf(Lobby + "/PlayersConnected/Joined"));
		// Map 3 picks `MainGameScene3`. `mapIndex` 3 below agrees.
		Assert.True(Device.RunUntilLevel("MainGameScene3", 2.2f));
		// This device announces its own readiness as "You", once.
		Assert.Equal(new[] { "You" }, Sent("Remote_ImReady"));
		Assert.Equal(GameType.DeathMatch, Multiplayer_Client.gametype);
		Assert.Equal(3, MapSelectionScreen.mapIndex);
		Assert.Single(Sent("Remote_SendRaceVote"));
		// Type "2" is death match, as in the tally test's numbering.
		Assert.Equal(new[] { "2" }, Sent("Remote_GetGameType"));
		Assert.Equal(new[] { "3" }, Sent("RemoteMapResult"));
		// The single car this device sent into the match carries its own player id.
		Assert.Equal(MultiplayerLogic.currentPlayerId, new Cardata(Sent("AddMPPlayer").Single()).ID);
		NoExceptions();
	}

	/// <summary>
	/// The rows fit six cars in all, with spares dealt one at a time starting with the host. For 2
	/// players: 4 spares, 2 mine and 2 theirs. For 3 players: 3 spares, 1 mine and 2 theirs. For 4
	/// players: 1 and 1. For 6 players: none. A client, shown in the last row, gets none before the
	/// deal arrives.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 2, 2)]
	[InlineData(2, 0, 1, 2)]
	[InlineData(3, 0, 1, 1)]
	[InlineData(5, 0, 0, 0)]
	[InlineData(1, 1, 0, 0)]
	public void J26_TheHighestIdHostsAndDealsTheSpareCarsRoundRobin(int peersBelowMe, int peersAboveMe, int mine, int theirs)
	{
		JoinLobby(peersBelowMe, peersAboveMe);
		Assert.Equal(peersAboveMe == 0, MultiplayerLogic.hasSuperControl);
		Assert.Equal(mine, MultiplayerLogic.NPCList.Count);
		// The host names its own spare cars with its id, the tag `_theaicarsonly_` and a suffix.
		Assert.All(MultiplayerLogic.NPCList, c => Assert.StartsWith(MultiplayerLogic.currentPlayerId + "_theaicarsonly_", c.ID));
		Assert.Equal(theirs, MultiplayerLogic.MPList.Count);
		Assert.DoesNotContain(MultiplayerLogic.MPList, c => c.ID.StartsWith(MultiplayerLogic.currentPlayerId));
		// Each sent deal is turned into the space-joined ids of its cars, so order can be
		// compared.
		string[] dealt = Sent("GenerateNPCAndMultiplayerLists").Select(d => string.Join(" ", CarDataEnvelope.StringToObject(d)._cardatas.Select(c => c.ID))).ToArray();
		// The host sends exactly one deal, listing its own spares first and then the others', in
		// list order. A client sends none.
		Assert.Equal(peersAboveMe == 0 ? new[] { string.Join(" ", MultiplayerLogic.NPCList.Concat(MultiplayerLogic.MPList).Select(c => c.ID)) } : new string[0], dealt);
		NoExceptions();
	}

	[Fact]
	public void J26_AClientTakesTheHostsCarsAndResults()
	{
		// The only peer ranks above, so that peer hosts and this device is a client.
		string host = JoinLobby(0, 1)[0];
		string me = MultiplayerLogic.currentPlayerId;
		Assert.False(MultiplayerLogic.hasSuperControl);
		CarDataEnvelope deal = new CarDataEnvelope();
		// Owners alternate host, me, host, me. `CarIndex` runs 0 to 3 and the id suffix is `Count
		// / 2`, giving host_0, me_0, host_1, me_1.
		foreach (string owner in new[] { host, me, host, me })
		{
			Cardata c = new Cardata(deal._cardatas.Count);
			c.ID = owner + "_theaicarsonly_" + deal._cardatas.Count / 2;
			deal._cardatas.Add(c);
		}
		Deliver("MultiplayerLogic", "GenerateNPCAndMultiplayerLists", deal.ToStringFormat());
		// The client keeps the cars bearing its own id as spares it drives. The host's cars, at
		// indexes 0 and 2, go to the other list.
		Assert.Equal(new[] { me + "_theaicarsonly_0", me + "_theaicarsonly_1" }, MultiplayerLogic.NPCList.Select(c => c.ID));
		Assert.Equal(new[] { 0, 2 }, MultiplayerLogic.MPList.Select(c => c.CarIndex));

		Device.Tap("VoteDeathMatch");
		Deliver(Lobby, "Remote_SendRaceVote");
		Assert.Equal("1 out of 2 Votes", Device.TextOf(Lobby + "/VoteGameType/RaceVotes"));
		// A client does not tally; no type result leaves it even after the vote delay.
		Device.Run(2.1f);
		Assert.Empty(Sent("Remote_GetGameType"));
		// The type result "0" comes from the host and is followed by the message that opens the
		// map vote.
		Deliver(Lobby, "Remote_GetGameType", "0");
		Deliver(Lobby, "Remote_LoadMapVoteScreen");
		Assert.Equal("Game Type ::  Mega Race", Device.TextOf(Lobby + "/Result"));
		Device.Tap("VoteMap1");
		Deliver(Lobby, "Remote_VoteMap2");
		Device.Run(3.1f);
		Assert.Empty(Sent("RemoteMapResult"));
		// The map result "1" likewise comes from the host, followed by the joined screen.
		Deliver(Lobby, "RemoteMapResult", "1");
		Deliver(Lobby, "ShowPlayerJoinedScreen");
		Assert.Equal("Game Type ::  Mega Race\nMap Theme :: Abandon Stadium", Device.TextOf(Lobby + "/Result"));
		// The host's ready arrives before this device taps Ready. The count still reaches both
		// players.
		Deliver(Lobby, "Remote_ImReady", "Host");
		Device.Tap("Ready");
		Assert.Equal("Players Connected 2 out of 2", Device.TextOf(Lobby + "/PlayersConnected/HeadLine"));
		Assert.True(Device.RunUntilLevel("MainGameScene", 2.2f));
		Assert.Equal(0, Multiplayer_Client.gametype);
		Assert.Equal(1, MapSelectionScreen.mapIndex);
		// Only the host opens the joined screen on other devices.
		Assert.Empty(Sent("ShowPlayerJoinedScreen"));
		NoExceptions();
	}

	/// <summary>
	/// The host tallies: a majority wins, a tie is drawn among the tied choices (types 0 race,
	/// 2 death match; maps 1..3). The draw is seeded: 4 draws the first tied choice, 1 the last,
	/// 8 the middle one of three.
	/// </summary>
	[Theory]
	[InlineData(2, 1, 2, 1, 0, 1, 0, 1)]
	[InlineData(1, 2, 1, 0, 2, 1, 2, 3)]
	[InlineData(1, 2, 0, 2, 1, 1, 2, 2)]
	[InlineData(2, 1, 0, 1, 2, 1, 0, 3)]
	[InlineData(3, 1, 1, 1, 2, 1, 0, 3)]
	[InlineData(2, 2, 1, 2, 1, 4, 0, 2)]
	[InlineData(2, 2, 2, 1, 1, 1, 2, 1)]
	[InlineData(1, 1, 1, 1, 0, 4, 0, 1)]
	[InlineData(1, 1, 1, 1, 0, 1, 2, 2)]
	[InlineData(1, 1, 1, 0, 1, 4, 0, 1)]
	[InlineData(1, 1, 1, 0, 1, 1, 2, 3)]
	[InlineData(1, 1, 0, 1, 1, 4, 0, 2)]
	[InlineData(1, 1, 0, 1, 1, 1, 2, 3)]
	[InlineData(2, 1, 1, 1, 1, 4, 0, 1)]
	[InlineData(2, 1, 1, 1, 1, 8, 0, 2)]
	[InlineData(2, 1, 1, 1, 1, 1, 0, 3)]
	public void J26_TalliesPickTheMajorityOrDrawAmongTies(int race, int deathMatch, int map1, int map2, int map3, int seed, int type, int map)
	{
		// All voters rank below this device, so it hosts. The type votes and the map votes each
		// sum to the player count.
		JoinLobby(race + deathMatch - 1);
		// This device casts the first vote of each kind, so the peers deliver one fewer of that
		// kind.
		Device.Tap(race > 0 ? "VoteRace" : "VoteDeathMatch");
		// Seeding right before the votes fixes the draw used if the types tie.
		UnityEngine.Random.InitState(seed);
		Deliver(Lobby, "Remote_SendRaceVote", null, race > 0 ? race - 1 : 0);
		Deliver(Lobby, "Remote_SendDeathMatchVote", null, race > 0 ? deathMatch : deathMatch - 1);
		Device.Run(2.1f);
		int[] votes = { map1, map2, map3 };
		// This device votes for the first map that has any votes, and that map's peer count drops
		// by one.
		int mine = Array.FindIndex(votes, v => v > 0);
		Device.Tap("VoteMap" + (mine + 1));
		votes[mine]--;
		// Reseeding before the map votes makes the map draw independent of the type draw. For
		// example, row 1,1,1,1,0 with seed 4 draws race (0) and map 1. With seed 1 it draws death
		// match (2) and map 2.
		UnityEngine.Random.InitState(seed);
		for (int i = 0; i < 3; i++)
			Deliver(Lobby, "Remote_VoteMap" + (i + 1), null, votes[i]);
		Device.Run(2.1f);
		// Exactly one result of each kind is sent.
		Assert.Equal(new[] { type.ToString() }, Sent("Remote_GetGameType"));
		Assert.Equal(new[] { map.ToString() }, Sent("RemoteMapResult"));
		NoExceptions();
	}

	[Fact]
	public void J27_NetworkCarsFollowReceivedPositionsAndSnapWhileUnseen()
	{
		string ann = HostMatchWithAnn();
		// The peer's car and both of its spare cars run the networked controller, with no local
		// AI.
		foreach (string id in new[] { ann, ann + "_theaicarsonly_0", ann + "_theaicarsonly_1" })
		{
			Assert.True(GameObject.Find(id).GetComponent<CarControllerv2MM>().enabled);
			Assert.Null(GameObject.Find(id).GetComponent<CarControllerv2NPC>());
		}
		string me = MultiplayerLogic.currentPlayerId;
		// This device's spare cars are driven locally by the AI controller.
		Assert.True(GameObject.Find(me + "_theaicarsonly_1").GetComponent<CarControllerv2NPC>());

		// The cars this device drives send their poses five times a second.
		GameCenterMultiplayerBinding.sentMessages.Clear();
		Device.Run(1);
		var poses = GameCenterMultiplayerBinding.sentMessages.Where(m => m.methodName == "ReceivePositionRotation").ToLookup(m => m.objectName, m => PositionEulers.ObjectFromString(m.param));
		Assert.Equal(new[] { me, me + "_theaicarsonly_0", me + "_theaicarsonly_1" }, poses.Select(g => g.Key).OrderBy(k => k));
		// Five a second over a one-second run gives 4 or 5, depending on where sends fall against
		// the frame boundaries.
		Assert.All(poses, g => Assert.InRange(g.Count(), 4, 5));
		Transform bot = GameObject.Find(me + "_theaicarsonly_0").transform;
		// The last pose sent lies within a fifth of a second's travel of the car's position now.
		Assert.InRange(Vector3.Distance(bot.position, poses[bot.name].Last().Position), 0, bot.GetComponent<CarControllerv2NPC>().speedOfMovement * 0.2f);

		Transform car = GameObject.Find(ann).transform;
		Vector3 start = car.position;
		// The target is 10 units ahead with yaw 90 and speed 5.
		car.SendMessage("ReceivePositionRotation", new PositionEulers(start + new Vector3(0, 0, 10), new Vector3(0, 90, 0), 5).ToStringFormat());
		Device.Run(1);
		// After 1 s at speed 5 the car has covered 5 of the 10 units, with no sideways drift, and
		// has turned most of the way to 90.
		Assert.Equal(start.z + 5, car.position.z, 1);
		Assert.Equal(start.x, car.position.x, 3);
		Assert.InRange(car.eulerAngles.y, 85, 90);
		Device.Run(2);
		// After two more seconds it sits exactly on the target instead of running past it.
		Assert.Equal(start + new Vector3(0, 0, 10), car.position);

		// With the car body's renderer off, a received pose is applied at once. Position and yaw
		// jump straight to the new values and stay there.
		car.GetComponent<CarControllerv2MM>().carBody.GetComponent<Renderer>().enabled = false;
		Device.Frame();
		Vector3 far = new Vector3(30, start.y, 80);
		car.SendMessage("ReceivePositionRotation", new PositionEulers(far, new Vector3(0, 180, 0), 5).ToStringFormat());
		Assert.Equal(far, car.position);
		Assert.Equal(180, car.eulerAngles.y, 3);
		Device.Run(0.5f);
		Assert.Equal(far, car.position);
		NoExceptions();
	}

	[Fact]
	public void J27_HitsOnNetworkCarsAreRelayedAndTheirOwnersBlastAndReviveThem()
	{
		string ann = HostMatchWithAnn();
		string me = MultiplayerLogic.currentPlayerId;
		GameObject myCar = GameObject.Find("Car"), annCar = GameObject.Find(ann), annBot = GameObject.Find(ann + "_theaicarsonly_0");
		DamageRenderer annDamage = annCar.GetComponent<DamageRenderer>();
		// Damage to a peer's car or its spare is not applied here. It is sent to the owner as
		// `attackerId#amount`, with the peer's car addressed as "Car" and the spare by its own
		// name.
		annCar.SendMessage("AquireDamage", new DamageData(myCar.transform, 1000, me));
		annBot.SendMessage("AquireDamage", new DamageData(myCar.transform, 2.5f, me));
		Assert.Equal(new[] { "Car " + me + "#1000", annBot.name + " " + me + "#2.5" },
			GameCenterMultiplayerBinding.sentMessages.Where(m => m.methodName == "RemoteAquireDamage2").Select(m => m.objectName + " " + m.param));
		// Even 1000 damage leaves the local copy unbroken; only its owner decides a wreck.
		Assert.False(annDamage._BrokenCar.activeSelf);

		DamageRenderer myDamage = myCar.GetComponent<DamageRenderer>();
		float health = myDamage.Health;
		// A relayed hit subtracts the amount after '#' from this device's car, so 4 here.
		myCar.SendMessage("RemoteAquireDamage2", ann + "#4");
		Assert.Equal(health - 4, myDamage.Health);

		// The owner's blast message, carrying this device's id as killer, shows the wreck and
		// hides the body. It also switches layer to 12, credits 500 coins, shows the kill line and
		// scores one point.
		annCar.SendMessage("MultiplayerShouldBlast", me);
		Assert.True(annDamage._BrokenCar.activeSelf);
		Assert.False(annDamage.myCntrl.carBody.activeSelf);
		Assert.Equal(12, annCar.layer);
		Assert.Equal(500, CoinsManager.NumberOfCoinsCollected);
		Assert.Equal("<color=green>You destroyed Ann</color>\n", Device.TextOf("KillInfo/MessageText"));
		Assert.Equal("01", Device.TextOf("DeathMatchUI/MyTeamScore"));
		// Revive restores the body, layer 17 and full health.
		annCar.SendMessage("MultiplayerShouldRevive");
		Assert.False(annDamage._BrokenCar.activeSelf);
		Assert.True(annDamage.myCntrl.carBody.activeSelf);
		Assert.Equal(17, annCar.layer);
		Assert.Equal(annDamage.MaxHealth, annDamage.Health);

		// This device's own wreck and revive are told to its copies on the peers.
		myCar.SendMessage("AquireDamage", new DamageData(annCar.transform, 100000, ann));
		Device.Run(7.1f);
		Assert.Equal(new[] { me + " MultiplayerShouldBlast " + ann, me + " MultiplayerShouldRevive " },
			GameCenterMultiplayerBinding.sentMessages.Where(m => m.methodName.StartsWith("MultiplayerShould")).Select(m => m.objectName + " " + m.methodName + " " + m.param));
		NoExceptions();
	}

	[Fact]
	public void J26_DisconnectLeavesTheMatchForTheMenu()
	{
		JoinLobby(1);
		Device.Tap("Disconnect");
		Device.Tap("DialogBox_OK");
		// Disconnecting goes through the loading screen, each step within a second.
		Assert.True(Device.RunUntilLevel("LoadingScreen", 1));
		Assert.True(Device.RunUntilLevel("JunkYard", 1));
		Device.Run(1);
		// The connected ids, the multiplayer flag and the opponent list are all cleared.
		Assert.Empty(GameCenterMultiplayerBinding.getAllConnectedPlayerIds());
		Assert.False(MultiplayerLogic.isMultiplayer);
		Assert.Empty(MultiplayerLogic.opponentPlayerIds);
		NoExceptions();
	}

	[Fact]
	public void J20_MultiplayerGameOverHasNoReplay_HomeGoesToMenu()
	{
		GameObject annCar = GameObject.Find(HostMatchWithAnn());
		// Seven kills, each followed by a revive so that the next blast lands on a live car.
		for (int kill = 0; kill < 7; kill++)
		{
			annCar.SendMessage("MultiplayerShouldBlast", MultiplayerLogic.currentPlayerId);
			annCar.SendMessage("MultiplayerShouldRevive");
		}
		Device.Run(2.1f);
		Assert.Equal("Your\nTeam Won!!\nChampions!!", Device.TextOf("GameOver/Data"));
		Assert.Null(GameObject.Find("GameOver/Replay"));
		// Home moves halfway to Replay: from slot 15 (x -6) to x -3.
		Assert.Equal(-3, GameObject.Find("GameOver/Home").transform.position.x, 3);
		// The kill count of this match is stored as the multiplayer best.
		Assert.Equal(7, PlayerPrefs.GetInt("MostDestructiveInMultiplayer"));
		Device.Tap("Home");
		Assert.True(Device.RunUntilLevel("JunkYard", 1));
		NoExceptions();
	}

	[Fact]
	public void J28_IntroPlaysItsCutSceneThenLoadsTheMenu()
	{
		Application.LoadLevel(Levels.Intro);
		Device.Frame();
		GameObject camera = GameObject.Find("IntroCamera");
		CarFollowWayPointAtStartScreen car = GameObject.Find("IntroCar").GetComponent<CarFollowWayPointAtStartScreen>();
		// At 5 s the cut scene still runs and the car waits. By 6 s the camera has switched to
		// following the car.
		Device.Run(5);
		Assert.True(camera.GetComponent<CutScene>().enabled);
		Assert.False(car.enabled);
		Device.Run(1);
		Assert.False(camera.GetComponent<CutScene>().enabled);
		Assert.True(camera.GetComponent<SmoothLookAt>().enabled);
		// By 8 s the car drives with its sound on, time runs double speed, and the zoom lies
		// between 40 and 59.
		Device.Run(2);
		Assert.True(car.enabled);
		Assert.True(car.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(2, Time.timeScale);
		Assert.InRange(camera.GetComponent<Camera>().fieldOfView, 40, 59);
		// The scene still shows the intro just before it hands over. The loading screen follows
		// within 0.4 s.
		Device.Run(3.4f);
		Assert.True(car.transform.position.z > 0);
		Assert.Equal(Levels.Intro, Application.loadedLevelName);
		Assert.True(Device.RunUntilLevel("LoadingScreen", 0.4f));
		Assert.True(Device.RunUntilLevel("JunkYard", 0.1f));
		Device.Run(1);
		Assert.True(GameObject.Find("SinglePlayerScreen"));
		// Time scale is back to 1 in the menu.
		Assert.Equal(1, Time.timeScale);
		NoExceptions();
	}

	[Fact]
	public void J28_MenuBackdropsPanAndDriveTheirWaypoints()
	{
		StartJunkYard();
		Transform backdrop = GameObject.Find("MenuBackdropCamera").transform;
		// Compared to zero decimals: 40.69511 × e^-0.15 ≈ 35.03, so the camera's x must round to
		// 35.
		Assert.Equal(40.69511 * Math.Exp(-0.15), backdrop.position.x, 0);
		// `DeltaAngle` maps yaw to -180..180, so a yaw such as 350 becomes -10 and is tested
		// against the negative range.
		float yaw = Mathf.DeltaAngle(0, backdrop.eulerAngles.y);
		Assert.InRange(yaw, -26.96f, 0);

		GameObject car = new GameObject("StartScreenCar");
		CarFollowWayPointAtStartScreen follow = car.AddComponent<CarFollowWayPointAtStartScreen>();
		// With waypoints at z 120 and 240, the car is still following at 6.5 s. By 7.5 s it has
		// stopped near z 140, past the first waypoint.
		follow.wayPoints = new[] { new Vector3(0, 0, 120), new Vector3(0, 0, 240) };
		Device.Run(6.5f);
		Assert.True(follow.enabled);
		Device.Run(1);
		Assert.False(follow.enabled);
		Assert.Equal(140, car.transform.position.z, 0);
		NoExceptions();
	}

	[Fact]
	public void J29_MatchLightingAndFogReachTheShadersAndAWreckBurns()
	{
		StartMatch("Race", 1);
		Color fog = new Color(0.5f, 0.5f, 0.6f);
		// Starting a race pushes the fog distances and colour into shader globals. The same colour
		// becomes the camera background.
		Assert.Equal(50, Shader.GetGlobalFloat("_FogStart"));
		Assert.Equal(400, Shader.GetGlobalFloat("_FogEnd"));
		Assert.Equal(fog, Shader.GetGlobalColor("_FogColor"));
		Assert.Equal(fog, Camera.main.backgroundColor);
		Assert.Equal(new Vector3(0, 30, 0), Shader.GetGlobalVector("_MainPlayerPositionWithLight"));
		// The gizmo pass is what writes the camera position to `_ObjectPosition`.
		Host.DrawGizmos();
		Assert.Equal(Camera.main.transform.position, Shader.GetGlobalVector("_ObjectPosition"));

		GIController gi = GameObject.Find("GIController").GetComponent<GIController>();
		// An unlocked change reaches the shaders on the next gizmo pass. Once `isLocked` is set,
		// 90 is ignored and 70 stays.
		gi.FogStart = 70;
		Host.DrawGizmos();
		gi.isLocked = true;
		gi.FogStart = 90;
		Host.DrawGizmos();
		Assert.Equal(70, Shader.GetGlobalFloat("_FogStart"));

		GameObject wreck = GameObject.Find(MultiplayerLogic.NPCList[0].ID);
		// 1000 damage from the player wrecks the AI car, which starts its fire.
		wreck.SendMessage("AquireDamage", new DamageData(GameObject.Find("Car").transform, 1000, "Car"));
		BuringFire fire = wreck.GetComponentInChildren<BuringFire>();
		// The fire starts in the cell at offset (0, 0.75) and moves one column, 0.25, within 0.12
		// s.
		Assert.Equal(new Vector2(0, 0.75f), fire.BuringFIreMaterial.mainTextureOffset);
		Device.Run(0.12f);
		Assert.Equal(new Vector2(0.25f, 0.75f), fire.BuringFIreMaterial.mainTextureOffset);

		Material board = GameObject.Find("AnimatedBoard").GetComponent<Renderer>().sharedMaterial;
		Texture shown = board.mainTexture;
		Device.Run(0.06f);
		// The board's texture is replaced within 0.06 s.
		Assert.NotSame(shown, board.mainTexture);
		NoExceptions();
	}

	[Fact]
	public void J29_BurningFireStepsThroughEveryFrameOfItsSheetAndStopsWhenHidden()
	{
		GameObject g = new GameObject("Fire");
		// The object stays inactive until the material and grid size are set, so it starts with
		// both in place.
		g.SetActive(false);
		BuringFire fire = g.AddComponent<BuringFire>();
		fire.BuringFIreMaterial = new Material(Shader.Find("Fire"));
		fire.gridSize = 4;
		g.SetActive(true);
		// Each cell is 1/`gridSize` of the sheet, so 0.25 for a grid of 4.
		Assert.Equal(new Vector2(0.25f, 0.25f), fire.BuringFIreMaterial.mainTextureScale);
		string frames = Offset(fire);
		// Only changes are recorded, giving the sequence of distinct offsets over 80 frames.
		for (int i = 0; i < 80; i++)
		{
			Device.Frame();
			if (!frames.EndsWith(Offset(fire)))
				frames += Offset(fire);
		}
		string expected = "";
		// The expected order runs rows top to bottom (y 0.75 down to 0), left to right within a
		// row: (0.00,0.75), (0.25,0.75) … (0.75,0.00), then back to the first two cells.
		for (int row = 3; row >= 0; row--)
			for (int column = 0; column < 4; column++)
				expected += string.Format("({0:F2},{1:F2})", column / 4f, row / 4f);
		Assert.StartsWith(expected + "(0.00,0.75)(0.25,0.75)", frames);

		// While inactive the offset does not move. Reactivating it resets it to the first cell.
		g.SetActive(false);
		string hidden = Offset(fire);
		Device.Run(0.3f);
		Assert.Equal(hidden, Offset(fire));
		g.SetActive(true);
		Assert.Equal("(0.00,0.75)", Offset(fire));
		NoExceptions();
	}

	static string Offset(BuringFire fire)
	{
		// `F2` keeps two decimals, so the offsets compare as text, such as "(0.25,0.75)".
		Vector2 o = fire.BuringFIreMaterial.mainTextureOffset;
		return string.Format("({0:F2},{1:F2})", o.x, o.y);
	}

	[Fact]
	public void J29_FramesCycleNineTexturesAndTheBlackHoleSetsItsGlobalsEachFrame()
	{
		GameObject g = new GameObject("Frames");
		g.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Frames"));
		FramesAnimation frames = g.AddComponent<FramesAnimation>();
		// Ten textures, named 0 to 9.
		frames.tex = Enumerable.Range(0, 10).Select(i => new Texture2D(1, 1) { name = i.ToString() }).ToArray();
		string shown = "";
		for (int i = 0; i < 40; i++)
		{
			Device.Frame();
			Texture t = g.GetComponent<Renderer>().sharedMaterial.mainTexture;
			// Frames with no texture are skipped, and repeats of the last name are not recorded.
			if (t && !shown.EndsWith(t.name))
				shown += t.name;
		}
		// The cycle starts at 1, runs to 8 and wraps to 0. Texture 9 never shows, so nine textures
		// take part.
		Assert.StartsWith("12345678012", shown);

		GameObject hole = new GameObject("BlackHole");
		hole.transform.position = new Vector3(1, 2, 3);
		hole.AddComponent<BlackHoleMass>()._Mass = 5;
		Device.Frame();
		// One frame after the component is added, its mass and position are in the shader globals.
		Assert.Equal(5, Shader.GetGlobalFloat("_Mass"));
		Assert.Equal(new Vector3(1, 2, 3), Shader.GetGlobalVector("_BPOS"));
		NoExceptions();
	}

	[Fact]
	public void J30_GizmoPassWritesTheSpriteSheetTheMeshReportAndScreenShots()
	{
		string previous = Directory.GetCurrentDirectory();
		// The tools write to relative paths, so a fresh temporary folder becomes the working
		// directory. The finally block restores the old directory and deletes the folder.
		string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid())).FullName;
		Directory.SetCurrentDirectory(dir);
		try
		{
			Color[] colors = { Color.red, Color.green, Color.blue, Color.white };
			CreateSpriteSheet sheet = new GameObject("SpriteSheet").AddComponent<CreateSpriteSheet>();
			// Four solid 64×64 tiles, one per colour.
			sheet.tex = colors.Select(c => { Texture2D t = new Texture2D(64, 64); t.SetPixels(Enumerable.Repeat(c, 64 * 64).ToArray()); return t; }).ToArray();
			sheet.Create = true;
			DetailsOfMesh report = new GameObject("Report").AddComponent<DetailsOfMesh>();
			report.Execute = true;
			foreach (int n in new[] { 299, 300 })
				new GameObject("Mesh" + n).AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[n], triangles = new[] { 0, 1, 2 } };
			// Two screenshot objects are tagged `EditorOnly` and one is not.
			ScreenShotInEditor shot = new GameObject("Shot") { tag = "EditorOnly" }.AddComponent<ScreenShotInEditor>();
			ScreenShotInEditor second = new GameObject("Second") { tag = "EditorOnly" }.AddComponent<ScreenShotInEditor>();
			ScreenShotInEditor untagged = new GameObject("Untagged").AddComponent<ScreenShotInEditor>();
			shot.takeScreenShot = true;
			Host.DrawGizmos();

			byte[] png = File.ReadAllBytes("FireSpriteSheet.png");
			// Bytes 16 to 23 of a PNG are the big-endian width and height in the header chunk: 128
			// × 128, so a 2×2 grid of the 64-pixel tiles.
			Assert.Equal(new byte[] { 0, 0, 0, 128, 0, 0, 0, 128 }, png.Skip(16).Take(8));
			MemoryStream pixels = new MemoryStream();
			// The zlib data start at byte 41: 8 for the signature, 25 for the header chunk, then 8
			// for the data chunk's length and type. The end excludes that chunk's 4-byte CRC and
			// the 12-byte end chunk, so a single data chunk is assumed.
			new ZLibStream(new MemoryStream(png, 41, png.Length - 41 - 12 - 4), CompressionMode.Decompress).CopyTo(pixels);
			byte[] raw = pixels.ToArray();
			foreach (Color c in colors)
				Assert.Equal(64 * 64, Enumerable.Range(0, 128 * 128).Count(p => raw[p / 128 + 1 + 4 * p] == (byte)(c.r * 255) && raw[p / 128 + 2 + 4 * p] == (byte)(c.g * 255) && raw[p / 128 + 3 + 4 * p] == (byte)(c.b * 255)));
			// `Create` is reset after one pass, so a second gizmo pass writes no new sheet.
			Assert.False(sheet.Create);
			File.Delete("FireSpriteSheet.png");
			Host.DrawGizmos();
			Assert.False(File.Exists("FireSpriteSheet.png"));

			string text = File.ReadAllText("MeshVerticesData.txt");
			// Only the 300-vertex mesh is listed at the default threshold. Lowering `minVertices`
			// to 298 brings in the 299-vertex mesh.
			Assert.Contains("Vertices Count :: 300, TrisCount : 1  of Mesh300\n", text);
			Assert.DoesNotContain("Mesh299", text);
			// The report component renames its object and tags it `EditorOnly`.
			Assert.Equal("DetailsOfMesh", report.name);
			Assert.Equal("EditorOnly", report.tag);
			report.minVertices = 298;
			report.Execute = true;
			Host.DrawGizmos();
			Assert.Contains("of Mesh299", File.ReadAllText("MeshVerticesData.txt"));

			// `takeScreenShot` produced exactly one `Relection_` image during the gizmo pass.
			Assert.Single(Directory.GetFiles(dir, "Relection_*.png"));
			Device.Frame();
			// The first tagged instance is kept. The second tagged one is destroyed, and the
			// untagged one is disabled.
			Assert.Same(shot, ScreenShotInEditor.Instance);
			Assert.False(second);
			Assert.False(untagged.enabled);
			// Pressing Home for one frame writes one `Tennis_` image.
			Host.SetKey(KeyCode.Home, true);
			Device.Frame();
			Host.SetKey(KeyCode.Home, false);
			Assert.Single(Directory.GetFiles(dir, "Tennis_*.png"));
			NoExceptions();
		}
		finally
		{
			Directory.SetCurrentDirectory(previous);
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void J30_MaterialCameraAndNameToolsAndTheLowResolutionCopy()
	{
		Material a = new Material(Shader.Find("Old")), b = new Material(Shader.Find("Old"));
		GameObject g = new GameObject("Tools");
		g.AddComponent<MeshRenderer>().sharedMaterials = new[] { a, b };
		g.AddComponent<ChangeAlMatShaders>();
		g.AddComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
		CameraDetails details = g.AddComponent<CameraDetails>();
		GameObject other = new GameObject("Duplicate");
		other.AddComponent<MeshRenderer>().sharedMaterial = a;
		other.AddComponent<CreateDuplicateMaterials>().Execute = true;
		ClickSoundHolder click = new GameObject("Sounds").AddComponent<ClickSoundHolder>();
		Host.DrawGizmos();
		// Both of the object's materials are switched to the shader named by the component.
		Assert.Equal(g.GetComponent<ChangeAlMatShaders>().shader, a.shader.name);
		Assert.Equal(g.GetComponent<ChangeAlMatShaders>().shader, b.shader.name);
		// The duplicate tool gives its renderer a new material in place of the shared one.
		Assert.NotSame(a, other.GetComponent<Renderer>().sharedMaterial);
		// After `a` is set back to "Old", another gizmo pass leaves it alone, so the shader switch
		// does not repeat.
		a.shader = Shader.Find("Old");
		Host.DrawGizmos();
		Assert.Equal("Old", a.shader.name);
		Assert.Equal("Depth", details.data);
		Assert.Equal("ClickSoundHolder", click.name);

		Camera reference = new GameObject("Reference").AddComponent<Camera>();
		reference.backgroundColor = Color.red;
		RecordRND record = new GameObject("Recorder").AddComponent<RecordRND>();
		record.referenceCamera = reference;
		Device.Run(0.1f);
		// Within 0.1 s the recorder has turned its camera off and filled a 128×72 copy. The copy
		// shows the reference camera's red background.
		Assert.False(record.GetComponent<Camera>().enabled);
		Assert.Equal(128, record.output.width);
		Assert.Equal(72, record.output.height);
		Assert.Equal(Color.red, record.output.GetPixel(100, 50));
		NoExceptions();
	}

	[Fact]
	public void J31_CarPositionAndWeaponTextsRoundTrip()
	{
		// The layout is name, car index, id, engine, handling, armor, primary and secondary ammo,
		// one per line. Weapons follow as `name}x,y,z^` each.
		string text = "Ann Lee\n7\nAnn$42\n1\n2\n3\n4\n0\nMachineGun}-0.6,0.3,1.25^Missile}0,0.4,-1^";
		Cardata car = new Cardata(text);
		Assert.Equal("Ann Lee 7 Ann$42 1 2 3 4 0", string.Join(" ", car.playerName, car.CarIndex, car.ID, car.Engine, car.Handling, car.Armor, car.PrimaryAmmo, car.SecondaryAmmo));
		Assert.Equal(new[] { "MachineGun", "Missile" }, car.weaponData.Select(w => w.weaponName));
		Assert.Equal(new Vector3(-0.6f, 0.3f, 1.25f), car.weaponData[0].weaponLocalPosition);
		Assert.Equal(new Vector3(0, 0.4f, -1), car.weaponData[1].weaponLocalPosition);
		// Parsing and writing again gives back the exact text.
		Assert.Equal(text, car.ToStringFormat());

		Cardata bare = car;
		bare.weaponData = new WeaponData[0];
		// A car with an empty weapon array writes text that parses back with no weapon array at
		// all.
		Assert.Null(new Cardata(bare.ToStringFormat()).weaponData);
		CarDataEnvelope envelope = new CarDataEnvelope();
		envelope._cardatas.Add(car);
		envelope._cardatas.Add(bare);
		Assert.Equal(envelope._cardatas.Select(c => c.ToStringFormat()), CarDataEnvelope.StringToObject(envelope.ToStringFormat())._cardatas.Select(c => c.ToStringFormat()));
		// An empty envelope round-trips to an empty list.
		Assert.Empty(CarDataEnvelope.StringToObject(new CarDataEnvelope().ToStringFormat())._cardatas);

		// The values are exact in binary, so the round trip can be compared for equality.
		PositionEulers sent = new PositionEulers(new Vector3(1.5f, -2.25f, 300.125f), new Vector3(0, 270.5f, 10), 42.75f);
		PositionEulers got = PositionEulers.ObjectFromString(sent.ToStringFormat());
		Assert.Equal(sent.Position, got.Position);
		Assert.Equal(sent.Eulers, got.Eulers);
		Assert.Equal(42.75f, got.Speed);

		// A device that writes decimals with a comma keeps the same texts.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German formatting writes decimals with a comma. The texts must keep the dot, so they
		// still split on the commas between coordinates.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Assert.Equal(text, new Cardata(text).ToStringFormat());
			Assert.Equal(sent.ToStringFormat(), PositionEulers.ObjectFromString(sent.ToStringFormat()).ToStringFormat());
			// The speed follows a `$` and keeps its dot.
			Assert.Contains("$42.75", sent.ToStringFormat());
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void J31_SavedPrefsOutliveTheRunAndPacketsKeepTheirFields()
	{
		int number;
		string text;
		// Missing keys still report success, with 0 or an empty string.
		Assert.True(EncryptedPlayerPrefs.Prefs.GetInt("Missing", out number) && number == 0);
		Assert.True(EncryptedPlayerPrefs.Prefs.GetString("MissingText", out text) && text == "");
		EncryptedPlayerPrefs.Prefs.SetInt("AICar_2_EachProperty1_Engine", 3);
		EncryptedPlayerPrefs.Prefs.SetString("LastCar", "car text");
		EncryptedPlayerPrefs.Prefs.Save();
		// After saving, a host reset keeps both values.
		Host.Reset();
		Assert.True(EncryptedPlayerPrefs.Prefs.GetInt("AICar_2_EachProperty1_Engine", out number) && number == 3);
		Assert.True(EncryptedPlayerPrefs.Prefs.GetString("LastCar", out text) && text == "car text");

		new GameObject("SDP").AddComponent<test_SDP>();
		Device.Frame();
		SerializeDataPacket packet = new SerializeDataPacket("GameData");
		// Removing 1 from [1, 2, 1] takes only the first match, leaving [2, 1]. Removing from a
		// field that does not exist throws nothing.
		foreach (int value in new[] { 1, 2, 1 })
			packet.AddDataToField("Temp", value);
		packet.RemoveDataFromField("Temp", 1);
		packet.RemoveDataFromField("Other", 1);
		Assert.Equal(new object[] { 2, 1 }, packet.GetDataOfField("Temp"));
		packet.AddDataToField("Other", 3);
		// Fields are written in the order they were added, as `name}values^` after the packet name
		// line.
		Assert.Equal("GameData\nTemp}2,1^Other}3^", packet.GetSerializeData());
		packet.ClearField("Temp");
		// Clearing a field removes it entirely, so reading it throws.
		Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => packet.GetDataOfField("Temp"));
		NoExceptions();
	}

	[Fact]
	public void J32_WheelCarDemoDrivesItsWheelCollidersFromKeys()
	{
		GameObject car = new GameObject("DemoCar");
		// The car stays inactive until its four wheel colliders are in place under
		// `WheelColliders`.
		car.SetActive(false);
		Rigidbody body = car.AddComponent<Rigidbody>();
		GameObject wheels = new GameObject("WheelColliders");
		wheels.transform.parent = car.transform;
		foreach (string name in new[] { "F_L", "F_R", "R_L", "R_R" })
			new GameObject(name).AddComponent<WheelCollider>().transform.parent = wheels.transform;
		CarController controller = car.AddComponent<CarController>();
		controller.MotorMax = 50;
		car.SetActive(true);
		Device.Frame();
		Assert.Equal(new Vector3(0, -0.5f, 0.1f), body.centerOfMass);
		// With `MotorMax` 50 and no key held, the rear wheels get torque 500, the front get none,
		// and there is no steer.
		Assert.Equal("500 500 0 0 0", Wheels(controller));
		Host.SetKey(KeyCode.S, true);
		Host.SetKey(KeyCode.A, true);
		Device.Frame();
		// S reverses the rear torque to -500, and A turns both front wheels to -20. D then turns
		// them to +20 with torque back at 500.
		Assert.Equal("-500 -500 0 -20 -20", Wheels(controller));
		Host.SetKey(KeyCode.S, false);
		Host.SetKey(KeyCode.A, false);
		Host.SetKey(KeyCode.D, true);
		Device.Frame();
		Assert.Equal("500 500 0 20 20", Wheels(controller));
		NoExceptions();
	}

	static string Wheels(CarController c)
	{
		// The order is rear-left and rear-right torque, front-left torque, then front-left and
		// front-right steer angle.
		return string.Join(" ", c.R_L.motorTorque, c.R_R.motorTorque, c.F_L.motorTorque, c.F_L.steerAngle, c.F_R.steerAngle);
	}

	[Fact]
	public void J33_AdvertisementManagerLogsItsStart()
	{
		StartJunkYard();
		// The start-up line is logged exactly once when the menu starts.
		Assert.Single(Host.Log, "Unity Calling Start");
		NoExceptions();
	}
}
