/*
 * Steers this transform through a list of world-space waypoints. Each frame it turns smoothly
 * toward the current point and drives forward at 20 units per second, then disables itself after
 * the last point.
 */
using UnityEngine;

public class CarFollowWayPointAtStartScreen : MonoBehaviour {
	public Vector3[] wayPoints;
	
	int CurrentIndexOfWayPoint;
	
	public Transform myTransform;
	void Start () {
		CurrentIndexOfWayPoint =0;
		myTransform = transform;
	}
	
	void Update(){
		var currenTPos = myTransform.position;
		var targetRotation = Quaternion.LookRotation( wayPoints[CurrentIndexOfWayPoint] - currenTPos);
		
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, Time.deltaTime*5);
		
		myTransform.Translate(Vector3.forward * Time.deltaTime * 20);
		// A point counts as reached when every axis is within 100 units, measured from the
		// position before this frame's move.
		if( ApproximateCheck(currenTPos , wayPoints[CurrentIndexOfWayPoint], 100)) {
			CurrentIndexOfWayPoint++;
			if( CurrentIndexOfWayPoint == wayPoints.Length) {
				enabled = false;
			}
		}
	}
	
	bool ApproximateCheck( Vector3 v1, Vector3 v2, float error){
		
		Vector3 sub = v1-v2;
		if( Mathf.Abs(sub.x) > error ) return false;
		if( Mathf.Abs(sub.y) > error ) return false;
		if( Mathf.Abs(sub.z) > error ) return false;
		return true;
	}
}
