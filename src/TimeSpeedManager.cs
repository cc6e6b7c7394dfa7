/*
 * Switches the global Time.timeScale between normal speed and 0.3 slow motion, and mirrors the
 * value in TimeFactor.
 */
using UnityEngine;

public class TimeSpeedManager : MonoBehaviour {



	public static TimeSpeedManager Instance;
	public float TimeFactor; // Same as Time.timeScale.
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		RevertToNormal ();
	}

	public void SetSlowMotion()
	{
		TimeFactor = 0.3f;
		Time.timeScale = TimeFactor;
	}


	public void RevertToNormal()
	{
		TimeFactor = 1.0f;
		Time.timeScale = TimeFactor;
	}

	public void DelayRevertToNormal(float delay)
	{
		// Invoke counts scaled time, so the delay is scaled as well: 2 s at 0.3 becomes 0.6, about
		// 2 real seconds.
		Invoke ("RevertToNormal", delay*TimeFactor);
	}

}
