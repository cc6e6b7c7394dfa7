using UnityEngine;

/// <summary>
/// Holds references to waypoint data and a coin prefab; both methods are empty.
/// </summary>
public class CoinsCreation : MonoBehaviour {
	
	
	public WayPointsData wayPointsData;
	public GameObject CoinsPrefab;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
