/*
 * Holds this object at the offset from ConnectedBody that it had at Start, moving with the body
 * each frame. It also eases its rotation at RotationSpeed to face the body horizontally, like a
 * towed part following its hitch.
 */
using UnityEngine;

public class CustomJoint : MonoBehaviour {
	
	public Transform ConnectedBody;
	public float RotationSpeed;

	Vector3 IdealLocalPosition;
	Transform myTransform;
	// Use this for initialization
	void Start () {
		myTransform = transform;
		// The offset is stored in the body's local space, so it follows the body's rotation as
		// well as its position.
		IdealLocalPosition = ConnectedBody.InverseTransformPoint (myTransform.position);
		
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 v; 

		v = ConnectedBody.TransformPoint (IdealLocalPosition);
		myTransform.position = v;
		Vector3 newBodyPosition = ConnectedBody.position;
		newBodyPosition.y = v.y;
		Quaternion q;

		q =Quaternion.LookRotation (newBodyPosition - v);
		
		myTransform.rotation =  Quaternion.Slerp (transform.rotation,q , Time.deltaTime*RotationSpeed);
	}
}
