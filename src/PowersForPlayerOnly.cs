/*
 * Runs a track pickup that gives full ammo, an animated repair or a timed speed boost, chosen by
 * powerType. It stays inert until its target on the player car is cached and it is on screen. On
 * touching a Player-tagged collider it applies its effect, hides itself and returns ten seconds
 * later. Boost state is static and shared by all boost pickups.
 */
using UnityEngine;

public class PowersForPlayerOnly : MonoBehaviour {

	public enum PowerType{FullAmmo, Repair, Boost};
	public PowerType powerType;
	Collider _collider;

	MainPlayerShooter mainPlrShooter;
	DamageRenderer mainPlayerDamageRenderer;
	CarControllerv2 mainCarCntrl;

	public static bool isBoostActive;
	public static float lastTopSpeed;
	// Use this for initialization
	void Start () 
	{
		_collider = GetComponent<Collider> ();
		_collider.enabled = false;
		enabled = false;
		Invoke ("Cache", 2.0f);
	}

	void Cache()
	{
		// This polls once a second until the game is ready, because the player car and shooter may
		// not exist yet.
		if (!AssignAllInGameStart.isGameReady) {
						Invoke ("Cache", 1.0f);
						return;
		}
		if (powerType == PowerType.FullAmmo) {
						mainPlrShooter = FindObjectOfType (typeof(MainPlayerShooter)) as MainPlayerShooter;
				} else if (powerType == PowerType.Repair) {
						mainPlayerDamageRenderer = GameObject.Find ("Car").GetComponent<DamageRenderer> ();
				} else if (powerType == PowerType.Boost) {
			mainCarCntrl=GameObject.Find ("Car").GetComponent<CarControllerv2>();

		}
	}

	/// <summary>
	/// The trigger only works while a renderer on this object is seen by a camera.
	/// </summary>
	void OnBecameVisible()
	{
		_collider.enabled = true;
		enabled = true;
	}

	void OnBecameInvisible()
	{
		_collider.enabled = false;
		enabled = false;
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.tag == "Player") {

						if (powerType == PowerType.FullAmmo) {
								mainPlrShooter.RefillFullAmmo ();
						} else if (powerType == PowerType.Repair) {
			mainPlayerDamageRenderer.RepairAnimated();
						}else if (powerType == PowerType.Boost) {

							// The top speed is saved only when no boost is running, so a pickup
							// taken mid-boost cannot store the boosted 60 as the normal value.
							if(!isBoostActive)
							{

								lastTopSpeed = mainCarCntrl.carProperties.topSpeed;
								BoostCameraAnimation.Instance.InitBoost();

							mainCarCntrl.carProperties.topSpeed = 60.0f;
							isBoostActive = true;
							}

						//DeactivateBoostFunction
							Invoke("CancelBoost", 7.0f);
			}

						gameObject.SetActive (false);
						Invoke ("EnableSelf", 10.0f);
				}

	}

	void CancelBoost()
	{
		isBoostActive = false;
		mainCarCntrl.carProperties.topSpeed = lastTopSpeed;
		BoostCameraAnimation.Instance.DeactivateBoost();
	}
  
	void EnableSelf ()
	{
		gameObject.SetActive (true);
	}

}
