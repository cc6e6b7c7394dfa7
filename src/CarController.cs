/*
 * Drives a four-wheel car from keyboard input on each physics step. Motor torque goes to the rear
 * wheel colliders and the steering angle to the front ones. Start finds the colliders under a
 * "WheelColliders" child and lowers the rigidbody's centre of mass.
 */
using UnityEngine;

[AddComponentMenu("RJ proz/Car/Add Car Controller")]
public class CarController : MonoBehaviour
{
	public WheelCollider F_L;
	public WheelCollider F_R;
	public WheelCollider R_L;
	public WheelCollider R_R;

	public float MotorMax;
	public float SteerMax = 20;

	void Start () 
	{
		GetWheelColliders();
	}

	private void GetWheelColliders ()
	{

		Transform W_T = transform.FindChild("WheelColliders");
		F_L = W_T.FindChild("F_L").GetComponent<WheelCollider>();
		F_R = W_T.FindChild("F_R").GetComponent<WheelCollider>();
		R_L = W_T.FindChild("R_L").GetComponent<WheelCollider>();
		R_R = W_T.FindChild("R_R").GetComponent<WheelCollider>();

		// The centre of mass is moved half a unit down and 0.1 forward in the body's local space.
		GetComponent<Rigidbody> ().centerOfMass = new Vector3(0,-0.5f,0.1f);
	}

	void Accelerate(float a)
	{
		R_R.motorTorque = MotorMax * a;
		R_L.motorTorque = MotorMax * a;
	}

	void Decelerate(float a)
	{
		float val = MotorMax * -a;
		R_R.motorTorque = val;
		R_L.motorTorque = val;
	}

	void Steer(float intensity)
	{
		F_L.steerAngle = F_R.steerAngle = intensity;
	}

	void DemoControl()
	{
		// Holding S applies reverse torque at the same scale; otherwise torque is always forward,
		// so the car never idles.
		if(AIS.InputX.GetKey(KeyCode.S))
		{
			Accelerate (-10);
		}else
		{
			Accelerate (10);
		}

		if(AIS.InputX.GetKey(KeyCode.A))
		{
			Steer(-SteerMax);
		}else if(AIS.InputX.GetKey(KeyCode.D))
		{
			Steer(SteerMax);
		}else
		{
			Steer(0);
		}
	}

	void FixedUpdate()
	{
		DemoControl();
	}
}
