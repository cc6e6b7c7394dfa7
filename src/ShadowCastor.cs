/*
 * Keeps a shadow plane under a car. Each frame it copies the car's position onto the plane at the
 * plane's own height. Every third frame a downward raycast places the plane on the ground, turns
 * it to the car's heading and resizes it by the car's tilt. Start disables the component, so
 * Update runs only after it is enabled again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShadowCastor : MonoBehaviour
{
	public Transform ShadowPlane;
	private Transform myTransform;
	public bool find = false;
	public List<BoxCollider> boxs = new List<BoxCollider>();
	
	void Start () {
		myTransform = transform;
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 v = myTransform.position;
		v.y = ShadowPlane.position.y;
		ShadowPlane.position = v;
		
		// The raycast runs only on frames divisible by 3.
		if(Time.frameCount % 3 == 0)
		{
			Cast();	
		}
	}

	/// <summary>
	/// Folds an euler angle into a 0..90 tilt: 350 gives 10, 120 gives 60 and 200 gives 20.
	/// </summary>
	private float OnlyAngle(float _a)
	{
		if(_a > 270)
		{
			_a = (360 - _a);
		}
		if(_a > 180)
		{
			return _a - 180;
		}else if(_a > 90)
		{
			return 90 - (_a - 90);
		}else
		{
			return _a;
		}
	}

	private void Scale()
	{
		Vector3 tempEuler = myTransform.eulerAngles;

		// For example, an x angle of 30 gives 3.247585 × (1 − 30/180) ≈ 2.706.
		float x = 3.247585f *(1 - OnlyAngle(tempEuler.x)/180);
		float Z = 1.623792f *(1 - OnlyAngle(tempEuler.z)/180);

		ShadowPlane.localScale = new Vector3(Z,x,1);
		
	}
	
	
	
	private void Cast()
	{
		RaycastHit hit; 
		// The ray reaches at most 100 units; on a miss the plane keeps its last ground pose.
		if(Physics.Raycast(myTransform.position, Vector3.down, out hit, 100))
		{		
			Vector3 hitPoint = hit.point;
			
			float y = hitPoint.y;
			Vector3 v = hitPoint;
			// Lifted 0.1 above the hit point so the plane sits over the ground.
			v.y = y + 0.1f;
			ShadowPlane.position = v;
	
			// Crossing the ground normal with the car's forward gives a side vector, and LookAt
			// points the plane along it.
			var right = Vector3.Cross(hit.normal, myTransform.forward);
		
			ShadowPlane.LookAt(hitPoint + right * 10);

			var carUpAxis = myTransform.InverseTransformDirection(Vector3.up);
			var planeNormal = myTransform.InverseTransformDirection(hit.normal);
			
			// Axis Conversion
			
			if(carUpAxis.x == planeNormal.x)
			{
				planeNormal.x = 0;
			}
			if(carUpAxis.z == planeNormal.z)
			{
				planeNormal.z = 0;
			}
	
			// Tilt shrinks the plane. A level car on flat ground has carUpAxis (0,1,0), so both
			// sizes stay 1.861361.
			ShadowPlane.localScale = new Vector3(1.861361f - Mathf.Abs(carUpAxis.z) + Mathf.Abs(planeNormal.z), 1, 1.861361f - Mathf.Abs(carUpAxis.x) + Mathf.Abs(planeNormal.x));
		
		}
	
	}
	
	private string VectorToGoodString(Vector3 v)
	{
		return "(" + v.x + "," + v.y + "," + v.z +")";
	}

	private void OnDrawGizmos()
	{
		// Ticking find in the inspector fills boxs with every BoxCollider in the scene once and
		// then resets the flag.
		if(find)
		{
			find = false;
			boxs.Clear();
			
			boxs.AddRange(FindSceneObjectsOfType(typeof(BoxCollider)) as BoxCollider[]);
		}
	}
}
