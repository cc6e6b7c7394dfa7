/*
 * Eases the field of view of every listed camera between a normal and a boost value. Update runs
 * only while a change is in progress.
 */
using UnityEngine;

public class BoostCameraAnimation : MonoBehaviour {


	public static BoostCameraAnimation Instance;
	public Camera[] cameras;
	private float targetFieldOfView;
	private float currentFieldOfView;
	public float normalFieldOfView = 60;
	public float boostFieldOfView = 70;
	
	void Start()
	{
		currentFieldOfView=normalFieldOfView;
		Instance = this;
		enabled = false;
		
	}
	
	public void InitBoost()
	{
		targetFieldOfView=boostFieldOfView;
		enabled = true;
	}
	
	public void DeactivateBoost()
	{
		targetFieldOfView=normalFieldOfView;
		enabled = true;

	}
	
	void Update()
	{

		currentFieldOfView=Mathf.Lerp(currentFieldOfView,targetFieldOfView,Time.deltaTime);

		// Lerping by deltaTime only approaches the target, so within one degree it snaps to the
		// target and disables itself.
		if(Mathf.Abs(currentFieldOfView-targetFieldOfView)<1.0f)
		{
			currentFieldOfView=targetFieldOfView;
			enabled = false;
		}

		

		foreach (Camera c in cameras) {

			c.fieldOfView = currentFieldOfView;
		}
	}
}
