/// <summary>
/// Game types compared with Multiplayer_Client.gametype. DeathMatch is the team game, the only one
/// in which layers mark teams.
/// </summary>
public static class GameType
{
	public const int DeathMatch = 2;
}
