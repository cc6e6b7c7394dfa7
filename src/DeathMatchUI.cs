/*
 * Shows team scores and rosters for deathmatch. It registers with AssignAllInGameStart, and three
 * seconds after Start it splits the collected DamageRenderers into teams by layer and lists their
 * names. SetScoreText runs after each kill. The first side to reach 7 stops the local car, and the
 * game-over screen follows two seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeathMatchUI : MonoBehaviour {

	public static int mainPlayerLayer;

	public List<DamageRenderer> teamOfMainPlayer=new List<DamageRenderer>();
	public List<DamageRenderer> teamOfOpponent=new List<DamageRenderer>();

	public TextMesh MainPlayerTeamScoreText;
	public TextMesh OpponentTeamScoreText;
	public GameOverSCreen gameOverScreen;
	private bool didWon = false;

	public TextMesh[] mainPlayerTeam = new TextMesh[3];
	public TextMesh[] opponentPlayerTeam = new TextMesh[3];

	public GameObject playerListParent;
	public GameObject controlsObject;

	void Start()
	{
		AssignAllInGameStart.Instance.deadMatchUI = this;

		teamOfMainPlayer.Clear();
		teamOfOpponent.Clear();
		
		playerListParent.SetActive(false);
		
		Invoke("DelayStart",3.0f);
		gameOverScreen.Invoke ("HideSelf", 0.1f);
	}

	public void SetScoreText()
	{
		MainPlayerTeamScoreText.text=AssignAllInGameStart.Instance.ScoreOfMainPlayer.ToString("D2");

		OpponentTeamScoreText.text=AssignAllInGameStart.Instance.ScoreOfOpponent.ToString("D2");

		// An equality check, so the ending triggers on the call where a score becomes exactly 7.
		if(AssignAllInGameStart.Instance.ScoreOfMainPlayer==7)
		{
			AssignAllInGameStart.Instance.mainCarCntrol.enabled=false;
			didWon=true;
			Invoke("DelayGameEnd",2.0f);
		}
		else if(AssignAllInGameStart.Instance.ScoreOfOpponent==7)
		{
			didWon=false;
			AssignAllInGameStart.Instance.mainCarCntrol.enabled=false;
			Invoke("DelayGameEnd",2.0f);
		}

	}
	void DelayGameEnd()
	{
		controlsObject.SetActive(false);
		playerListParent.SetActive(false);
		gameOverScreen.ShowForDeathRace(didWon?1000:0,didWon);
	}

	void DelayStart ()
	{

		MainPlayerTeamScoreText.text=AssignAllInGameStart.Instance.ScoreOfMainPlayer.ToString("D2");
		OpponentTeamScoreText.text=AssignAllInGameStart.Instance.ScoreOfOpponent.ToString("D2");
				playerListParent.SetActive (true);
				// The shared list is copied and then cleared, so each renderer is sorted into a
				// team once. Names on the main player's layer are tinted green and the others red,
				// both at 40% opacity.
				DamageRenderer[] list = AssignAllInGameStart.Instance.allPlayerDamageRenderer.ToArray ();
				AssignAllInGameStart.Instance.allPlayerDamageRenderer.Clear ();
				print ("mainPlayerLayer:: " + mainPlayerLayer);
				foreach (DamageRenderer d_r in list) {
						if (d_r.gameObject.layer == mainPlayerLayer) {
								teamOfMainPlayer.Add (d_r);
								
								Color color = Color.green;
								color.a = 0.4f;
								d_r.SetColorOfMyName (color);
						} else {
								teamOfOpponent.Add (d_r);
								
								Color color = Color.red;
								color.a = 0.4f;
								d_r.SetColorOfMyName (color);
						}

		}
		// Roster slots are filled in team order from index 0, so each team needs at least as many
		// text slots as members.
		int index = 0;
		foreach (DamageRenderer d_r in teamOfMainPlayer) {
				mainPlayerTeam [index].text = "- " + d_r.MyName;
				index++;
		}
		index = 0;
		foreach (DamageRenderer d_r in teamOfOpponent) {
				opponentPlayerTeam [index].text = "- " + d_r.MyName;
				index++;
		}
	}
}
