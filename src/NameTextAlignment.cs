/*
 * Keeps a name label at Target plus offset, facing the main camera, in every LateUpdate. It stays
 * disabled for two seconds, then detaches from its parent, and it turns off while not rendered.
 */
using UnityEngine;

public class NameTextAlignment : MonoBehaviour {
	public Transform Target;
	public Vector3 offset;
	
	private Transform lookAtTarget;
	private float timeStarted;
	Transform myTransform;
	
	void Start () {
		timeStarted = Time.time;
		myTransform = transform;
		lookAtTarget = Camera.main.transform;
		this.enabled = false;
		Invoke("Set", 2);
	}
	void Set () {
		transform.parent = null;
		this.enabled = true;
	}
	void LateUpdate () {
		myTransform.position = Target.position + offset;
		myTransform.LookAt(lookAtTarget);						
	}
	/// <summary>
	/// when Visible.
	/// </summary>
	void OnBecameVisible () {		
		if ((Time.time - timeStarted) > 2.0f) {
			this.enabled = true;
		}
	}
	
	void OnBecameInvisible () {
		this.enabled = false;
	}
}
