using UnityEngine;

/// <summary>
/// Only logs on start.
/// </summary>
public class AdvertisementManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log ("Unity Calling Start");


	}
	

}
