/*
 * Base component holding the car's tuning, its current speed and its multiplayer id.
 */
using UnityEngine;

public class CarControllerv2Parent : MonoBehaviour {


	[HideInInspector]
	public string carIdIfMultiplayer;
	public CarProperties carProperties;
	public float speedOfMovement = 20f;
}
