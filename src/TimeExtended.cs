/*
 * Holds 32 shared time-scale factors, all reset to 1 on Start.
 */
using UnityEngine;

public class TimeExtended : MonoBehaviour {

	public static float[] timeScale = new float[32];
	// Use this for initialization
	void Start () 
	{
		for(int i=0; i<timeScale.Length; i++)
		{
			timeScale[i]=1.0f;
		}
	}
}
