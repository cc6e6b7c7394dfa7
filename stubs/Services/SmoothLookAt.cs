// Small working replacement for Unity's stock look-at script: turns its object toward the target,
// eased.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float damping = 6.0f;

	void LateUpdate()
	{
		if (!target)
			return;

		Quaternion wanted = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, wanted, damping * Time.deltaTime);
	}
}
