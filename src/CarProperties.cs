/*
 * Serializable set of tuning values for a car's handling, drift drag, top speed and acceleration.
 */
using UnityEngine;

[System.Serializable]
public class CarProperties
{
	public float Handling = 1f;
	public float steerFactor = 5;
	public float driftDrag = 4;
	public float topSpeed = 65;
	public float acceleration = 5;


}
