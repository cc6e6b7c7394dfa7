using UnityEngine;

public class FullRepairAnimation : MonoBehaviour {


	public static FullRepairAnimation Instance;

	DamageRenderer mainCarDmgRenderer;

	float targetValue;
	float incrementAmount;

	// Use this for initialization
	void Start () {
		// Stays disabled until RepairAnimation is called, so Update does not run before the car
		// renderer is found.
		enabled = false;
		Instance = this;
		Invoke ("FindMainCarDamageRenderer", 4.0f);
	}

	/// <summary>
	/// Polls every second until the game is ready, because the car object may not exist yet.
	/// </summary>
	void FindMainCarDamageRenderer()
	{
		if (!AssignAllInGameStart.isGameReady) {
				Invoke ("FindMainCarDamageRenderer", 1.0f);
				return;
		}

		mainCarDmgRenderer = GameObject.Find ("Car").GetComponent<DamageRenderer> ();
	
	}

	public void RepairAnimation(float target)
	{
		targetValue = target;
		enabled = true;
       
	}
	
	// Update is called once per frame
	void  Update () 
	{

		float health = mainCarDmgRenderer.Health;
		// Each second adds a tenth of the target, so a repair from zero takes 10 seconds.
		health += Time.deltaTime * targetValue * (23/230.0f); // Animation 10 sec.
		

		// Once health reaches the target it is clamped and the component disables itself.
		if (health >= targetValue) {
			health = targetValue;
			enabled = false;
		}
		mainCarDmgRenderer.Health  = health;
		mainCarDmgRenderer.SetHealthWithVisuals ();
	}
}
