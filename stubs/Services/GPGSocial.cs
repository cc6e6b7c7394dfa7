// Stand-in for the sign-in and leaderboard service behind Social.Active. Nobody is signed in:
// Authenticate answers false unless a test's own call to SignInForTest has made an account
// available. ReportScore keeps (board, value) and answers whether a user is signed in;
// ShowLeaderboardUI keeps that it was asked.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class GPGSocial : ISocialPlatform
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; set; }
		public string userName { get; set; }
		public string id { get; set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = availableUserName != null;
			userName = availableUserName;
			id = availableUserId;
			callback(authenticated);
		}
	}

	static string availableUserName;
	static string availableUserId;
	public static LocalUser user = new LocalUser();
	public static List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();
	public static int leaderboardShown;

	/// <summary>
	/// Only a test calls this: the account that the next Authenticate signs in.
	/// </summary>
	public static void SignInForTest(string userName, string id)
	{
		availableUserName = userName;
		availableUserId = id;
	}

	public static void SignOut()
	{
		availableUserName = null;
		availableUserId = null;
		user.authenticated = false;
		user.userName = null;
		user.id = null;
	}

	public ILocalUser localUser { get { return user; } }

	public void ReportScore(long score, string board, Action<bool> callback)
	{
		reportedScores.Add(new KeyValuePair<string, long>(board, score));
		callback(user.authenticated);
	}

	public void ShowLeaderboardUI()
	{
		leaderboardShown++;
	}
}

/// <summary>
/// Stand-in for the sign-in plug-in's own object: signOut signs the player out.
/// </summary>
public class NerdGPG
{
	static NerdGPG instance = new NerdGPG();

	public static NerdGPG Instance()
	{
		return instance;
	}

	public void signOut()
	{
		GPGSocial.SignOut();
	}
}
