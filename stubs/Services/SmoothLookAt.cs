// Small working replacement for Unity's stock look-at script: turns its object toward the target,
// eased when smooth is set.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;

	void LateUpdate()
	{
		if (!target)
			return;

		if (smooth)
		{
			Quaternion wanted = Quaternion.LookRotation(target.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, wanted, damping * Time.deltaTime);
		}
		else
		{
			transform.LookAt(target);
		}
	}
}
