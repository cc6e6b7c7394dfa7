/*
 * Moves the camera back and forth on x between IdealX and OtherX, keeping its start y and z, while
 * its yaw drifts toward a randomly re-rolled angle.
 */
using UnityEngine;

public class OtherMapCameraAnimation : MonoBehaviour {
	
	Vector3[] Pos = new Vector3[2];
	int IndexOfPos= 1;
	
	public float IdealX = 40.69511f, yAngle = -26.96f;
	public float OtherX = 0;
	
	Transform myTransform;
	Vector3 idealPos;
	float TargetY;
	
	void Start () {
		myTransform =  transform;
		idealPos = transform.position;
		idealPos.x = IdealX;
		
		myTransform.position = idealPos;
		
		Pos[0] = idealPos;
		Pos[1] = idealPos;
		Pos[1].x = OtherX;
	}
	
	
	void Update () {
		float d = Mathf.Abs(myTransform.position.x - Pos[IndexOfPos].x);
		// Speed is a tenth of the remaining x gap, so 40 units away moves at 4 units per second;
		// the target flips once within one unit.
		d*= 0.1f;
		
		myTransform.position = Vector3.MoveTowards(myTransform.position,Pos[IndexOfPos] , Time.deltaTime*d);
		if( ApproximateCheck( myTransform.position,Pos[IndexOfPos] , 1)) {
			
			IndexOfPos++;
			IndexOfPos = IndexOfPos % 2;
		}
		// A one-in-100 chance each frame.
		if( Random.Range(0,100)==0) {
			TargetY = Random.Range(yAngle , 0);
		}
		Vector3 angle = myTransform.eulerAngles;
		angle.y = Mathf.LerpAngle(angle.y , TargetY , Time.deltaTime*0.3f);
		myTransform.eulerAngles = angle;
	}
	
	bool ApproximateCheck( Vector3 v1, Vector3 v2, float error){
		
		var d = (v1-v2);
		if( Mathf.Abs(d.x)>error)
			return false;
		return true;
	}
}
