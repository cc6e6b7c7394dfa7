/*
 * Runs the boss-fight mode. It registers itself with AssignAllInGameStart and finds the player's
 * car; once StartTimeAndGame is called, it starts a countdown and a randomized boss behaviour
 * loop. The boss's DamageRenderer reports health through SetHealth, which updates the health bar
 * and ends the fight with a win at zero. If the timer reaches zero first, the fight ends with a
 * loss. Either ending shows the game-over screen three seconds later.
 */
using UnityEngine;
using System;
public class BossFightUI : MonoBehaviour {
	public GameOverSCreen gameOverScreen;
	public GameObject UI;
	public GameObject Controls;
	public int MaxSeconds=300;

	
	public TextMesh timerText;
	public TextMesh BossNameText;
	public Transform BossHealthBar;
	[HideInInspector]
	public DamageRenderer bossDamageRenderer;
	
	private Vector3 idealScale;
	private Vector3 currentScale;
	
	private bool didWon=false;
	private int secondsCount;
	private float maxHealthOfBoss;
	private float inverseMaxHealthOfBoss;
	
	private CarControllerv2NPC bossCntrol;

	public Transform Car;
	public Transform bossTransform;
	
	void SetGameOverScreen()
	{

		// A win scores 1000 + (secondsCount - 500), so 200 seconds left gives 700.
		LeaderBoardElementsManager.SetLeatTimeBossFight(MaxSeconds - secondsCount);
		gameOverScreen.ShowForBossFight (didWon?(1000+(secondsCount-500)):0,didWon);
	}
	
	void RunAndSetCounter()
	{
		// The clock only ticks in multiplayer or when the first timeScale entry is non-zero, so a
		// paused single-player game holds the count while this callback keeps repeating every
		// second.
		if(MultiplayerLogic.isMultiplayer || TimeExtended.timeScale[0] != 0)
		{
			secondsCount-=1;
		}
		// The time is shown as 00:MM:SS, so 125 seconds gives 00:02:05.
		timerText.text="00:"+(secondsCount/60).ToString("D2")+":"+(secondsCount%60).ToString("D2");

		if(secondsCount==0)
		{
			CancelInvoke("RandomSpeedChangeAI");
			CancelInvoke("EnableBossControl");
			UI.SetActive(false);
			Controls.SetActive(false);
			didWon=false;
			Invoke("SetGameOverScreen",3.0f);
		}
		else
		Invoke("RunAndSetCounter",1.0f);
	}
	
	
	
	void Start()
	{
		secondsCount=MaxSeconds;
		idealScale=BossHealthBar.localScale;
		currentScale=idealScale;
		currentScale.y=0;
		
		UI.SetActive(false);
		
		Invoke("DelayStart",0.01f);

		gameOverScreen.Invoke ("HideSelf", 0.1f);
	}
	
	void DelayStart()
	{
		AssignAllInGameStart.Instance.bossFightUI = this;
		Invoke ("FindCar", 4.0f);
	}
	
	/// <summary>
	/// Manhattan distance on the ground plane, ignoring height; offsets of 3 in x and 4 in z give
	/// 7.
	/// </summary>
	float XZDistance(Vector3 v1,Vector3 v2)
	{
		Vector3 v3=v1-v2;
		return Mathf.Abs(v3.x)+Mathf.Abs(v3.z);
	}

	void FindCar ()
	{

		Car = GameObject.Find ("Car").transform;
	}
	

	/// <summary>
	/// Needs bossDamageRenderer and Car to be set already. If the boss's top speed exceeds the
	/// player's, it is capped at 5 below the player's, with acceleration halved and handling cut to
	/// 60%.
	/// </summary>
	public void StartTimeAndGame()
	{
		UI.SetActive (true);
		BossNameText.text = bossDamageRenderer.MyName;
		maxHealthOfBoss = bossDamageRenderer.MaxHealth;
		bossCntrol = bossDamageRenderer.GetComponent<CarControllerv2NPC> ();
		bossCntrol.carProperties.acceleration = 15f;
		bossTransform = bossCntrol.transform;
		bossDamageRenderer.isBoss = true;
		bossDamageRenderer.bossUIIfBoss = this;
		inverseMaxHealthOfBoss = 1.0f/maxHealthOfBoss;
		Invoke ("RunAndSetCounter", 1.0f);

		Invoke ("RandomSpeedChangeAI", 5.0f);
		
		float carOpponentSpeed = bossCntrol.carProperties.topSpeed;
		
		CarControllerv2 myCar = Car.GetComponent<CarControllerv2> ();
		
		if(carOpponentSpeed>myCar.carProperties.topSpeed)
		{
			bossCntrol.carProperties.topSpeed=(myCar.carProperties.topSpeed)-5;
			bossCntrol.carProperties.acceleration *= 0.5f;
			bossCntrol.carProperties.Handling *= 0.6f;
		}
		
	}

	void EnableBossControl ()
	{
		Invoke ("RandomSpeedChangeAI", UnityEngine.Random.Range (2f, 5f));
		bossCntrol.enabled = true;

	}
	
	/// <summary>
	/// Reschedules itself every 1 to 3 seconds. If the boss was hit in the last 6 seconds, there is
	/// a one-in-three chance of a secondary attack. Otherwise, beyond 200 units the boss stops, and
	/// one time in three its controller is also disabled for 5 to 7 seconds, after which
	/// EnableBossControl restarts this loop. Closer in, there is a one-in-four chance of a speed
	/// from 10 to 19.
	/// </summary>
	void RandomSpeedChangeAI()
	{
		float timeSinceLastHit=Time.time-bossDamageRenderer.lastHitTime;

		if(timeSinceLastHit<6)
		{
			if(UnityEngine.Random.Range(0,3)==0)
			{
				bossCntrol.npcShooter.SecondaryAttacks();
			}
		}
		else
		{
			if(XZDistance(bossTransform.position,Car.position)>200)
			{
				if(UnityEngine.Random.Range(0,3)==0)
				{
					bossCntrol.speedOfMovement=0.0f;
					bossCntrol.enabled = false;
					Invoke("EnableBossControl",UnityEngine.Random.Range(5.0f,7.0f));
					return;
				}
				else
				{
					bossCntrol.speedOfMovement=0.0f;
				}
			}
			else
			{
				if(UnityEngine.Random.Range(0,4)==0)
				{
					bossCntrol.speedOfMovement=UnityEngine.Random.Range(10,20);
				}
			}
		}
		Invoke("RandomSpeedChangeAI",UnityEngine.Random.Range(1.0f,3.0f));
	}
	
	public void SetHealth(float health)
	{
		float ratio=health*inverseMaxHealthOfBoss;
		// The boss dies only once, before any game-over is shown or on its way. The health bar
		// scale is still set for any ratio.
		if(ratio<=0.0f && !GameOverSCreen.isGameOver && !IsInvoking("SetGameOverScreen"))
		{
			ratio=0.0f;
			CancelInvoke("RandomSpeedChangeAI");
			CancelInvoke("EnableBossControl");
			CancelInvoke("RunAndSetCounter");
			UI.SetActive(false);
			Controls.SetActive(false);
			didWon=true;
			Invoke("SetGameOverScreen",3.0f);
		}
		
		
		// The bar's y scale grows as health drops, so health at 25% of max gives 75% of the full
		// height. Update eases the bar toward this value.
		currentScale.y=idealScale.y*(1f-ratio);
	}


	void Update()
	{
		BossHealthBar.localScale = Vector3.Slerp (BossHealthBar.localScale, currentScale, Time.deltaTime*10.0f);

	}

}
