/*
 * Loads the track's waypoints from a text asset of x,y,z lines. For a car that needs a reset, it
 * returns the nearest waypoint raised one unit, plus the waypoint after it. The static Instance
 * finds the scene's component on first use and parses the file then.
 */
using UnityEngine;
using System.Globalization;
using System.Collections.Generic;

public struct ResetPositionData
{
	public Vector3 CurrentPos;
	public Vector3 NextPos;
	public ResetPositionData(Vector3 current,Vector3 next)
	{
		this.CurrentPos = current;
		this.NextPos = next;
	}
}
public class WayPointsData : MonoBehaviour {
	
	private static WayPointsData instance;

	public TextAsset WayPointDataFile;
	public Vector3[] WayPoints;
	public static WayPointsData Instance
	{
		get {
			// Unity's bool test on the cached object also repeats the lookup once that object has
			// been destroyed.
			if (!instance) {
				instance = FindObjectOfType(typeof(WayPointsData)) as WayPointsData;
				instance.CreateWayPointData();
			} 
			return instance;
		}
	}
	
	
	public void CreateWayPointData()
	{

			WayPoints = StringToVectorArray (WayPointDataFile.text);

	}
	
	public Vector3[] StringToVectorArray(string data)
	{
		string[] splitString = data.Split ('\n');

		
		List<Vector3> vectors = new List<Vector3> ();
		for (int i =0; i<splitString.Length-1; i++) {
			//last elemnt is extra beacuse trailing "\n";
			string[] elemnts = splitString[i].Split(',');
			vectors.Add(new Vector3(float.Parse(elemnts[0], CultureInfo.InvariantCulture), float.Parse(elemnts[1], CultureInfo.InvariantCulture), float.Parse(elemnts[2], CultureInfo.InvariantCulture)));
		}

		Vector3[] retVector = vectors.ToArray ();
		vectors.Clear ();
		return retVector;
	}
	
	public ResetPositionData GetResetPoint (Vector3 current)
	{

		int resetPoint = 0;
		// All points are scanned by x+y+z Manhattan distance. Ties keep the earlier index because
		// the test is strict, and WayPoints must be non-empty.
		float minDistance = DistanceSimple (WayPoints [0], current);
		int LengthWayPoints = WayPoints.Length;
		for (int i =1; i<LengthWayPoints; i++) {
			float distance = DistanceSimple(WayPoints[i], current);

			if(distance < minDistance){
				resetPoint = i;
				minDistance = distance;
			}
		}

		Vector3 PosOfPoint = WayPoints [resetPoint];
		// The point after the last one wraps to 0: with 10 points, a nearest index of 9 gives a
		// next index of 0.
		Vector3 nextPos = WayPoints [resetPoint == (LengthWayPoints - 1) ? 0 : resetPoint + 1];
		return new ResetPositionData (PosOfPoint +   Vector3.up , nextPos);
	}
	
	
	float DistanceSimple(Vector3 v1, Vector3 v2)
	{
		Vector3 dist = v1 - v2;
		float retValue = Mathf.Abs (dist.x) + Mathf.Abs (dist.y) + Mathf.Abs (dist.z);


		return retValue;
	}
}
