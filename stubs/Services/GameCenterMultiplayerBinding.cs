// Stand-in for the peer-to-peer match service that the lobby and the match talk through.
// It holds the ids of the players connected to the match (set by whoever plays the other peers:
// the start program or a test) and keeps every message sent, in order, to be read back. A peer's
// message reaches this game the way the real service delivers it: SendMessage(methodName, param)
// on the object of that name, done by whoever plays that peer.
using System.Collections.Generic;

public static class GameCenterMultiplayerBinding
{
	public struct PeerMessage
	{
		public string objectName;
		public string methodName;
		public string param;
	}

	public static List<string> connectedPlayerIds = new List<string>();
	public static List<PeerMessage> sentMessages = new List<PeerMessage>();

	public static void sendMessageToAllPeers(string objectName, string methodName, string param, bool reliable)
	{
		sentMessages.Add(new PeerMessage { objectName = objectName, methodName = methodName, param = param });
	}

	/// <summary>
	/// Leaves the match: no player is connected any more.
	/// </summary>
	public static void disconnectFromMatch()
	{
		connectedPlayerIds.Clear();
	}

	public static string[] getAllConnectedPlayerIds()
	{
		return connectedPlayerIds.ToArray();
	}
}
