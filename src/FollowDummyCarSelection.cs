/*
 * Makes this object trail the Dummy transform, easing toward it each frame, while facing whichever
 * car the Dummy's CarSelectionSwipe has as CurrentCar.
 */
using UnityEngine;

public class FollowDummyCarSelection : MonoBehaviour {
	public Transform Dummy;

	public float MovementSpeed;
	public float RotationSpeed;
	Transform myTransform;
	CarSelectionSwipe carswipeSelection;

	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		carswipeSelection = Dummy.GetComponent<CarSelectionSwipe>();

	}
	
	// Update is called once per frame
	void Update ()
	{
		myTransform.position=Vector3.Slerp(myTransform.position, Dummy.position, MovementSpeed * Time.deltaTime);

		myTransform.LookAt (carswipeSelection.CurrentCar);
	}
}
