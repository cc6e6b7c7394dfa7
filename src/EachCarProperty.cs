/*
 * Per-car values set in the inspector. The NPC controller reads the minimum driving values, and
 * MainPlayerShooter reads the ammo maxima.
 */
using UnityEngine;
[AddComponentMenu("PrileTec/DeathRaceClone/Add Each Car Property")]
public class EachCarProperty : MonoBehaviour {

	public float minAcceleration;
	public float minHandling;
	public float minTopSpeed;


	public float MaxHealth;
	public float maxPrimaryAmmo;
	public float maxSecondaryAmmo;

	public int costOfCar;
}
