/*
 * Drives the in-race HUD once the player car named Car appears, using two self-rescheduling Invoke
 * loops. One loop refreshes lap and rank text every 0.6–1 s, and the other re-ranks every car in
 * the static allCarsDamageRenderer every 2–3 s. Ranks are written back into each DamageRenderer,
 * and the first loop reads the player's rank from there. When the player's completed-lap count
 * reaches 3, the game-over screen is shown and the lap loop ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceUI : MonoBehaviour {

	public static List<DamageRenderer> allCarsDamageRenderer = new List<DamageRenderer>();
	public GameOverSCreen gameOverScreen;
	public TextMesh datatext;
	public GameObject Controls;
	public TextMesh lapNumberText;
	public  TextMesh[] rankListText = new TextMesh[6]; 
	public TextMesh rnkText;
	int lastLap = -1;
	int lastRank = -1;

	public GameObject car;

	public DamageRenderer dmgRenderer;

	public GameObject uiOnly;
	// Use this for initialization
	void Start () {
		uiOnly.SetActive (false);

		Invoke ("ShowUI", 5.0f);
	}

	void ShowUI()
	{
		uiOnly.SetActive (true);
	}


	void Activate()
	{
		allCarsDamageRenderer.Clear ();
			gameOverScreen.Invoke ("HideSelf", 0.0f);
		Invoke ("FindMainCar", 3.0f);

	}

	void FindMainCar()
	{
		car = GameObject.Find ("Car");

		// This polls every second until Car exists, then starts both loops at staggered random
		// delays.
		if(!car)
		{

			Invoke ("FindMainCar", 1.0f);
		}
		else
		{
			dmgRenderer = car.GetComponent<DamageRenderer>();
				Invoke ("LapRankSet", Random.Range (0.6f, 1.0f));
				Invoke ("RankCalcuate", Random.Range (1.0f, 2.0f));
			}


	}

	void LapRankSet()
	{
		//lapNumber refers to lap completed. index
       
		int currentLap = dmgRenderer.LapNumber;

		// LapNumber counts completed laps, so 0 shows Lap  1|3 and reaching 3 ends the race.
		if(currentLap !=lastLap)
		{



			lastLap = currentLap;

			if(lastLap == 3)
			{
				//Stop Car From Moving
				dmgRenderer.mainCarCntrl.enabled = false;
				gameOverScreen.Invoke("Show", 0.0f);

				Controls.SetActive(false);
				gameObject.SetActive(false);

				int lastRankPlayer = dmgRenderer.Rank;
				string postFix = "th";
				// Picks the ordinal suffix for the finishing place: 1 gives 1st, 2 gives 2nd and 4
				// gives 4th.
				if(lastRankPlayer ==1)
				{
					postFix = "st";
				}
				else if(lastRankPlayer==2)
				{
					postFix = "nd";
				}
				else if(lastRankPlayer==3)
				{
					postFix = "rd";
				}
                

				string lastRankFinalPlayer = lastRankPlayer + postFix;


				datatext.text = "You\nFinished\n" + lastRankFinalPlayer;
				//End Rest Class Deactivate them.
				return;
			}
			else
			{
				lapNumberText.text = "Lap  " + (lastLap+1) + "|3";
			}
		}

		int rank = dmgRenderer.Rank;
		if(rank != lastRank)
		{

		lastRank = rank;

		rnkText.text = "Rank " + lastRank + "|6";
		}


		// The loop is rescheduled only on the non-finishing path, because the finish branch
		// returns before reaching this line.
		Invoke ("LapRankSet", Random.Range (0.6f, 1.0f));

	}

	void RankCalcuate ()
	{
		// The next run is scheduled before the work, so the loop continues even if the ranking
		// below throws.
		Invoke ("RankCalcuate", Random.Range (2.0f, 3.0f));

			DamageRenderer[] renderersArray = allCarsDamageRenderer.ToArray ();
				// For each slot i, any later car that i is behind is swapped into i, so the leader
				// ends at index 0. Only six entries are ranked, and the list must hold at least
				// six.
				for (int i=0; i<6; i++) {
						for (int j = i + 1; j<6; j++) {
							if(is_A_Behind_Of_B(renderersArray[i], renderersArray[j]))
							{
								DamageRenderer temp = renderersArray[i];
								renderersArray[i]= renderersArray[j];
								renderersArray[j]= temp;
							}
						}
				}
            //Present In renderersArray as Ascending order.


		for (int i = 0; i < 6; i++) {
			int newRank = i+1;
				// Only cars whose rank changed get a new value and a refreshed rankListText line,
				// in the slot matching that rank.
				if(renderersArray[i].Rank != newRank)
				{

					renderersArray[i].Rank = newRank;
					//change ui
					rankListText[i].text = "("+newRank + ") "+renderersArray[i].MyName;
				}
		}

	}

	float SpeedyDistanceCheck(Vector3 p1, Vector3 p2)
	{

		Vector3 distance = p1 - p2;
		// This is Manhattan distance on x and z only, ignoring height: offsets (3,5,-4) give 7.
		return (Mathf.Abs (distance.x) + Mathf.Abs (distance.z));

	}


	bool is_A_Behind_Of_B(DamageRenderer A, DamageRenderer B)
	{

		if (A.LapNumber == B.LapNumber) {
				if (A.LapCheckPointCounter == B.LapCheckPointCounter) {

					int nextCheckPoint = A.LapCheckPointCounter;

					// A counter equal to the checkpoint count wraps to checkpoint 0 as the next
					// target.
					if(nextCheckPoint == DetectLapChecker.Instance.ListOfBounds.Length)
					{
						nextCheckPoint =0;
					}
						//same check point
						//then Calculate distance between next check point.(I did it only for planes parallel to x and z.)
						//Whoever has greater distance is behind. 

						Vector3 NextCheckPointPosition = DetectLapChecker.Instance.ListOfBounds[nextCheckPoint].center;

						Vector3 aPos = A.transform.position;
						Vector3 bPos = B.transform.position;

						float aDist = SpeedyDistanceCheck(NextCheckPointPosition,aPos);
						float bDist = SpeedyDistanceCheck(NextCheckPointPosition,bPos);
						// Equal distances return false, so neither car counts as behind and no
						// swap happens.
						if(aDist>bDist)
						{
							return true;
						}
						else
						{
							return false;
						}


					}
						else if (A.LapCheckPointCounter < B.LapCheckPointCounter) {
								return true;
						} else {
								return false;
						}
				} else if (A.LapNumber < B.LapNumber) {
						return true;
				} else {

						return false;
				}

	}
}
