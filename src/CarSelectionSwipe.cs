/*
 * Lets a held mouse button or touch drag the showroom camera around the current car, orbiting it
 * about the car's up axis in proportion to horizontal drag. The current screen type picks a
 * forbidden yaw arc: swipeConstrains entry 0 for car selection, 1 for weapons and 2 for upgrades.
 * Any step whose resulting yaw falls inside that arc is undone. The previous pointer position is
 * only used while the button stays down.
 */
using UnityEngine;

using AIS;

[System.Serializable]
public class SwipeConstrain
{
	/// <summary>
	/// These are two yaw angles in degrees; the camera is kept off the shorter arc between them.
	/// </summary>
	public float range1;
	public float range2;

}


public class CarSelectionSwipe : MonoBehaviour {



	/// <summary>
	/// Update indexes this array by screen type, so it needs at least three entries.
	/// </summary>
	public SwipeConstrain[] swipeConstrains =new SwipeConstrain[3];
	public Transform MainCameraTranform;

	public Transform CurrentCar;

	float ScreenWidthInverse;
	public static CarSelectionSwipe Instance;
	bool PreviosTouchExist;
	Vector2 PreviousPos;
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		ScreenWidthInverse = 1.0f / Screen.width;
	}

	float GetNearestOfTwo(float actual,float v1, float v2)
	{
		float dist1 = Mathf.Abs (v1 - actual);
		float dist2 = Mathf.Abs (v2 - actual);

		if (dist1 < dist2) {
						return v1;
				} else {
						return v2;
				}
	}

	bool isBetweenAngle(float target, float angle2, float angle1)
	{
		// Normalises the arc from angle1 to angle2 into 0..360 and swaps the ends when it is 180
		// or more, so the test covers the shorter arc. Range1 350 with range2 10 gives diff 340
		// and a swap, so the test becomes target >= 350 or <= 10. Range1 90 with range2 30 gives
		// diff 60 and the span 30..90.
		float diff = ((angle2 - angle1) % 360 + 360) % 360;
		if (diff >= 180) {
			float temp = angle1;
			angle1=angle2;
			angle2=temp;
		}
		if (angle1 <= angle2) {
			return target >= angle1 && target <= angle2;
		} else {
			return target >= angle1 || target <= angle2;
		}
			
	}



	// Update is called once per frame
	void Update ()
	{
		if (InputX.GetMouseButton (0)) {
						Vector2 currentPos = InputX.mousePosition;
						if (PreviosTouchExist) {
								//Rotate
								Vector2 diff = currentPos - PreviousPos;
								PreviousPos = currentPos;

								// The pose is saved before rotating so that a step into a
								// forbidden arc can be rolled back below.
								Vector3 lastPos = MainCameraTranform.position;
								Vector3 lastRot = MainCameraTranform.eulerAngles;
								// Degrees turned = pixels moved × deltaTime × 2700 / screen width.
								// A 40-pixel drag over a 0.02 s frame on a 1080-wide screen turns
								// the camera 2 degrees.
								MainCameraTranform.RotateAround (CurrentCar.position, CurrentCar.up, diff.x * Time.deltaTime * 2700.0f * ScreenWidthInverse);
                                


								print ("MainCameraTranform.transform.eulerAngles.y : " + MainCameraTranform.transform.eulerAngles.y);

								ScreenManager.ScreenType SceType = ScreenManager.Instance.currentScreenType;
								if (SceType == ScreenManager.ScreenType.CarSelection) {
										Vector3 eulerValue = MainCameraTranform.eulerAngles;
										// Restoring both position and rotation undoes the whole
										// RotateAround step, leaving the camera where it was
										// before this frame.
										if (isBetweenAngle (eulerValue.y, swipeConstrains[0].range1, swipeConstrains[0].range2)) {
												MainCameraTranform.eulerAngles = lastRot;
												MainCameraTranform.position = lastPos;
										}
						
								} else if (SceType == ScreenManager.ScreenType.Weapons) {
										Vector3 eulerValue = MainCameraTranform.eulerAngles;

										if (isBetweenAngle (eulerValue.y, swipeConstrains[1].range1, swipeConstrains[1].range2)) {
												MainCameraTranform.eulerAngles = lastRot;
												MainCameraTranform.position = lastPos;
										}
								} else if (SceType == ScreenManager.ScreenType.Upgrade) {
										Vector3 eulerValue = MainCameraTranform.eulerAngles;
										if (isBetweenAngle (eulerValue.y, swipeConstrains[2].range1, swipeConstrains[2].range2)) {
												MainCameraTranform.eulerAngles = lastRot;
												MainCameraTranform.position = lastPos;
										}
								}


						} else if (InputX.GetMouseButtonDown (0)) {
								// The first held frame only records where the press began, so the
								// camera does not jump on touch-down.
								PreviousPos = currentPos;
								PreviosTouchExist = true;
						}
				} else {
						// Releasing clears the flag, so the next press starts a fresh drag instead
						// of measuring from an old position.
						PreviosTouchExist = false;
				}
	}
}
