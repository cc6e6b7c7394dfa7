/*
 * Shakes this transform by adding a random rotation each frame for a set time, and switches the
 * follow camera between front and rear view. Update runs only during a shake: Shake or
 * ShakeParameter enables the component and schedules DisableSelf.
 */
using UnityEngine;

public class MainCameraShaker : MonoBehaviour {



	public static MainCameraShaker Instance;

	public Transform ActualCamera;

	public SmoothFollowv2 smtFlw2;

	float _randomMultiplier = 1.0f;
	Transform myTransform;


	Vector3 localEulersCamera;
	// Use this for initialization
	void Start () {
		Instance = this;
		myTransform = transform;
		enabled = false;
	
	}

	public void ShakeParameter(float length, float randomMultiplier)
	{
		_randomMultiplier = randomMultiplier;
		enabled = true;
		Invoke ("DisableSelf", length);
	}

	public void Shake()
	{
		_randomMultiplier = 1.0f;
		enabled = true;
		Invoke ("DisableSelf", 1.0f);
	}
	void DisableSelf()
	{
		enabled = false;
	}
	// Update is called once per frame
	void Update () 
	{
		
		// A random unit vector scaled by the multiplier is applied as Euler degrees, so a
		// multiplier of 2 turns up to 2 degrees per axis per frame.
		Vector3 randomisation = Random.onUnitSphere * _randomMultiplier;

		myTransform.Rotate (randomisation);

	}



	public void RearView ()
	{
		smtFlw2.Reverse = true;
	}

	public void FrontView ()
	{
		smtFlw2.Reverse = false;
	}
}
