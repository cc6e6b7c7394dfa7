using UnityEngine;

/// <summary>
/// Moves its camera through the path's points, easing at speedOfCameraLerp, and disables itself at
/// the last one.
/// </summary>
public class CutScene : MonoBehaviour
{
	public Transform[] path;
	public float speedOfCameraLerp = 1f;
	/// <summary>
	/// A point counts as reached this close.
	/// </summary>
	public float reachDistance = 1f;

	int indexOfPoint;

	void Update()
	{
		Transform point = path[indexOfPoint];
		transform.position = Vector3.Lerp(transform.position, point.position, Time.deltaTime * speedOfCameraLerp);
		transform.rotation = Quaternion.Slerp(transform.rotation, point.rotation, Time.deltaTime * speedOfCameraLerp);
		if (Vector3.Distance(transform.position, point.position) < reachDistance)
		{
			indexOfPoint++;
			if (indexOfPoint == path.Length)
				enabled = false;
		}
	}
}
