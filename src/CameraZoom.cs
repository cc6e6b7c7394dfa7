/*
 * Eases the main camera's field of view toward the value given to LerpTo, and runs only once
 * LerpTo has enabled the component.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour 
{	
	float target;
	
	void Start () {
		enabled = false;
	}
	
	public void LerpTo(float newFieldOfView)
	{
		enabled = true;
		target = newFieldOfView;
	}

	void Update()
	{
		Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, target ,(Time.deltaTime * 0.3f));
	}
}
