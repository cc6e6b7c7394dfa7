using UnityEngine;

/// <summary>
/// A follow camera that looks at the player's car from behind, or from the front while Reverse is
/// set (the rear view).
/// </summary>
public class SmoothFollowv2 : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float damping = 3f;
	public bool Reverse;

	void LateUpdate()
	{
		if (!target)
		{
			// The player's car is made after the level starts.
			GameObject car = GameObject.Find("Car");
			if (!car)
				return;
			target = car.transform;
		}
		Vector3 side = Reverse ? target.forward : -target.forward;
		Vector3 wanted = target.position + side * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, Time.deltaTime * damping);
		transform.LookAt(target);
	}
}
