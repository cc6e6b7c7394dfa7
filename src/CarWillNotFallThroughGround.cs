/*
 * Keeps the car named "Car" above the ground of the selected map. A few times a second, a vertical
 * line is cast between the map's max and min heights at the car's X and Z. A car below the hit
 * point is lifted to 1 unit above it. When no ground is found, ResetPosition is sent to the car.
 */
using UnityEngine;

[System.Serializable]
public class MapGroundData
{
	public float MaxHeight;
	public float MinHeight;
}

public class CarWillNotFallThroughGround : MonoBehaviour {
	public MapGroundData map1;
	public MapGroundData map2;
	public MapGroundData map3;
	MapGroundData currentGrndData;

	Transform car;
	public LayerMask layer;
	// Use this for initialization
	void Start () {
		enabled = false;
		// A map index other than 1–3 leaves currentGrndData unset.
		if(MapSelectionScreen.mapIndex == 1)
		{
			currentGrndData = map1;
		}
		else if(MapSelectionScreen.mapIndex == 2)
		{
			currentGrndData = map2;
		}
		else if(MapSelectionScreen.mapIndex == 3)
		{
			currentGrndData = map3;
		}

		Invoke ("PostStart", 4);
	}

	void PostStart()
	{
		// Checks again every second until AssignAllInGameStart reports the game is ready; only
		// then does it look up the car.
		if(!AssignAllInGameStart.isGameReady)
		{
			Invoke("PostStart",1);
			return;
		}
		car = GameObject.Find ("Car").transform;
		enabled = true;
		Invoke ("Check", UnityEngine.Random.Range (0.06f, 0.2f));
	}

	void Check()
	{
		Vector3 carPoint = car.position;
		Vector3 max = carPoint;
		max.y = currentGrndData.MaxHeight;
		Vector3 min = max;
		min.y = currentGrndData.MinHeight;
		RaycastHit hit;
		if (Physics.Linecast (max, min, out hit, layer)) {
			if (carPoint.y < hit.point.y) {
				car.transform.position = hit.point +Vector3.up;
			}		
		} else {
			
			car.SendMessage("ResetPosition");
		}

		// Reschedules itself every 0.06–0.2 seconds.
		Invoke ("Check", UnityEngine.Random.Range (0.06f, 0.2f));
	}
}
