/// <summary>
/// Game types compared with Multiplayer_Client.gametype. Online is the team game, the only one in
/// which layers mark teams.
/// </summary>
public static class GameType
{
	public const int Online = 2;
}
