/*
 * Mirrors the player car for another player's car whose state arrives as strings. Update only sets
 * engine pitch and, while the car is on screen, moves it toward the last received position at the
 * received speed and eases its rotation. ReceivePositionRotation parses the string into targets
 * and snaps the car there when it is off screen. Visibility comes from a VisibiltyCallBack that
 * Start adds to the first renderer under carBody. The file also holds the player's driving
 * methods, differing in an own friction curve, a probe threshold of 30, brake lights on braking
 * and steering not scaled by speed. AICar, at the end, pairs a car's TargetPoint child with a
 * random ID.
 */
using UnityEngine;

public class CarControllerv2MM : CarControllerv2Parent {
	public GameObject carBody;
	public Transform [] FrontWheels = new Transform[2];

	Vector3 directionOfMovement;
	Transform myTransform;
	
	AICar currentCar;
	float widthOfCar;

	/// <summary>
	/// Set in the inspector. It maps the absolute dot product of a probe hit to the fraction of
	/// speed removed.
	/// </summary>
	public AnimationCurve dotProductToFrictionCurve;
	
	DamageRenderer dmgRenderer;
	public bool canMoveAndControl;
	public bool destroyed;

	Vector3 lookatTarget;
	float currentSteerAngle;
	bool steeringEnabled = true;

	void AddCarData(){
		AddToList();
	}
	public void RemoveFromList(){
		AICarsData.Instance.allAICars.Remove(currentCar);
	}
	public void AddToList(){
		// Unlike the player version, this does not check that the singleton exists.
		AICarsData.Instance.allAICars.Add(currentCar);
	}
	//	**************************************************
	// 
	//	note: here we need to make current transform's parent set to null if it is main player,
	// 			because if the attached car is removed from the scene, this one will be also deleted 
	// 
	// **************************************************
	void Awake(){
	}
	
	// Use this for initialization
	void Start () {
		transform.parent = null;


		
		
		// GetComponentInChildren also checks carBody itself. The callback is attached to the
		// object whose renderer is found, and it is given this controller.
		Renderer r = carBody.GetComponentInChildren <Renderer>();
		
		GameObject go = r.gameObject;
		VisibiltyCallBack vc = go.AddComponent <VisibiltyCallBack>();
		vc.callBack = this;
	}

	void CustomStart(){
		directionOfMovement = Vector3.forward;
		myTransform = transform;
		currentCar = new AICar(gameObject);

		EachCarProperty eachCarProperty = GetComponent<EachCarProperty>();
		carProperties = new CarProperties();
		carProperties.acceleration = eachCarProperty.minAcceleration;
		carProperties.driftDrag = 4;
		carProperties.steerFactor = 2;
		carProperties.topSpeed = eachCarProperty.minTopSpeed;
		carProperties.Handling = eachCarProperty.minHandling;

		// The same width calculation as the player car; the forward probe reaches three times this
		// value.
		widthOfCar = GetComponent<BoxCollider>().size.z * transform.lossyScale.z;
		print(widthOfCar);
		Invoke("AddCarData", 1);
		dmgRenderer = GetComponent<DamageRenderer>();

		GetComponent<AudioSource>().Play();
		enabled = true;
	}

	void BrakeLightAnimation(){
		if(IsInvoking("MakeLightsOff"))
			CancelInvoke("MakeLightsOff");
		dmgRenderer.currentMaterial.SetFloat("_AlphaLight", 15);
		Invoke("MakeLightsOff", 1);
	}
	void MakeLightsOff(){
		dmgRenderer.currentMaterial.SetFloat("_AlphaLight", 0);
	}

	void CheckIfCanMoveAndControl(){
		if(Random.Range(0,10) != 0)
			return;
		// The same one-in-ten ground check as the player car, without the reset hint or timer.
		if(Physics.Raycast(myTransform.position, -myTransform.up, 2)){
			canMoveAndControl = true;
		}
		else{
			canMoveAndControl = false;
		}
	}

	public void ResetPosition(){
		ResetPositionData resetData = WayPointsData.Instance.GetResetPoint(myTransform.position);
		myTransform.position = resetData.CurrentPos;
		resetData.NextPos.y = resetData.CurrentPos.y;
		myTransform.LookAt(resetData.NextPos);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		speedOfMovement = 0;
	}

	//temp
	Vector3 TargetLocation;
	/// <summary>
	/// Latest received state: ReceivePositionRotation writes these fields and Update reads them.
	/// </summary>
	Vector3 TargetEulers;
	/// <summary>
	/// Starts true, so the car interpolates until the callback reports it invisible.
	/// </summary>
	bool isMeVisible = true;
	float Speed;

	public void _OnBecameInvisible(){
		isMeVisible = false;
	}
	public void _OnBecameVisible(){
		isMeVisible = true;
	}

	void Update(){
		
		CarSoundManipulation.Pitch(GetComponent<AudioSource>(), speedOfMovement);
		
		// Moves towards the last received position at the received speed and stops there.
		// Off-screen cars are not interpolated; ReceivePositionRotation snaps them instead.
		if(isMeVisible){
			// The step is capped at Speed times deltaTime, e.g. speed 20 at 0.02 s moves at most
			// 0.4 units, so the car never overshoots the target.
			myTransform.position = Vector3.MoveTowards(myTransform.position, TargetLocation, Speed * Time.deltaTime * TimeExtended.timeScale[0]);
			
			// A factor of 5 times deltaTime closes about a tenth of the remaining rotation per
			// frame at 50 frames per second.
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.Euler(TargetEulers), Time.deltaTime * 5 * TimeExtended.timeScale[0]);
		}
	}
	
	//***********USUAL SPEED AND STEER INPUT*************
	void InputPC(){
		if(AIS.InputX.GetKey(KeyCode.A)){
			Steer(-carProperties.steerFactor);
		}else if(AIS.InputX.GetKey(KeyCode.S)){
			// Keyboard braking here uses a fixed rate of 30 per second.
			DecelerateBrake(30);
		}	
		
		if(steeringEnabled){
			if(AIS.InputX.GetKey(KeyCode.D)){
				Steer(carProperties.steerFactor);
				
			}
			else{
				Steer(0);
			}
		}else{
			Quaternion desiredRotation = Quaternion.LookRotation(lookatTarget - myTransform.position);
			//rotating only the parent of prefab
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, desiredRotation, Time.deltaTime * 10 * TimeExtended.timeScale[0]);
		}
		
		
	}
	
	void Input_Touch()
	{
		
		if(!AIS.InputX.enabled) return;
		
		if(steeringEnabled){
			Vector3 _accelVector =  Input.acceleration;
			float _accelValue = _accelVector.x;
			
			if(Mathf.Abs(_accelValue) > 0.1f)
			{
				Steer( carProperties.steerFactor * Mathf.Sign(_accelValue) * 0.4f);
			}
			else
			{
				Steer(0);
			}
		}else{
			Quaternion desiredRotation = Quaternion.LookRotation(lookatTarget - myTransform.position);
			//rotating only the parent of prefab
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, desiredRotation, Time.deltaTime * 10 * TimeExtended.timeScale[0]);
		}
	}
	
	public void Accelerate(){
		speedOfMovement += Time.deltaTime * carProperties.acceleration * TimeExtended.timeScale[0];
		if(speedOfMovement > carProperties.topSpeed){
			speedOfMovement = carProperties.topSpeed;
		}
	}
	public void Decelerate(){
		
		speedOfMovement -= 10 * Time.deltaTime * TimeExtended.timeScale[0];
		if(speedOfMovement < 0){
			speedOfMovement = 0;
		}
	}
	
	public void DecelerateBrake(float intensity){
		
		speedOfMovement -= intensity * Time.deltaTime * TimeExtended.timeScale[0];
		if(speedOfMovement < 0){
			speedOfMovement = 0;
		}
		// Braking also turns on the brake light and restarts its one-second timer.
		BrakeLightAnimation();
	}
	
	
	//*********USED WHEN SPEED NEEDS TO BE HAMPERED AT HIGH SPEEDS*****
	//********SPECIALLY USED FOR COLLISION WITH STATIC WALLS, AND JUST REDUCE SPEED IN GENERAL*****
	public void DecelerateDirect(float intensity){
		
		// The car's own curve is used here, instead of a shared friction curve.
		speedOfMovement -= speedOfMovement * dotProductToFrictionCurve.Evaluate(intensity);
		if(speedOfMovement < 0){
			speedOfMovement = 0;
		}
		BrakeLightAnimation();
	}
	//********************FORWARD MOVEMENT*************
	void FakePhysicsCheck(){
		int rayMask = 2048;
		// The probe threshold is 30 here, against 20 for the player car.
		if(speedOfMovement > 30){
			if(Random.Range(0,2) == 0){
				
				RaycastHit hit;
				Vector3 thisPositionCache = myTransform.position;
				
				if(Physics.Raycast(thisPositionCache, directionOfMovement, out hit, widthOfCar * 3, rayMask)){
					float _someScalar = Vector3.Dot(directionOfMovement, hit.normal);
					float _absSomeScalar = Mathf.Abs(_someScalar);
					
					lookatTarget = myTransform.position + (Vector3.Reflect(directionOfMovement, hit.normal) * 50 + transform.forward * 50);
					
					steeringEnabled = false;
					
					
					Invoke("EnableSteer", 0.2f);
					
					DecelerateDirect(_absSomeScalar);
				}
				
			}
		} 
	}
	//*****END ********************* FORWARD MOVEMENT*************
	
	//**********PHYSICS BASED MOVEMENT WITH INPUT***********
	public void Movement(){
		directionOfMovement = myTransform.forward;
		
		FakePhysicsCheck();
		
		directionOfMovement.y = 0;
		
		transform.Translate(directionOfMovement * Time.deltaTime * speedOfMovement * TimeExtended.timeScale[0], Space.World);
	}
	void EnableSteer(){
		steeringEnabled = true;
	}
	public void MovementPhysics(){
		FakePhysicsCheck();
		transform.Translate(directionOfMovement * Time.deltaTime * speedOfMovement * TimeExtended.timeScale[0], Space.World);
	}
	//********************************************
	//************STEERING*********************
	public void Steer(float intensity){
		if(intensity != 0){
			speedOfMovement -= Time.deltaTime * carProperties.driftDrag * TimeExtended.timeScale[0];
		}
		
		// Handling is not scaled by speed here, and the rotation below is not multiplied by
		// timeScale.
		currentSteerAngle = Mathf.Lerp(currentSteerAngle, intensity, Time.deltaTime * carProperties.Handling * TimeExtended.timeScale[0]);
		
		transform.Rotate(Vector3.up * currentSteerAngle);
		
	}
	//*************************************************
	
	void ReceivePositionRotation(string data){
		PositionEulers positionEulers = PositionEulers.ObjectFromString(data);

		// The targets are stored first, so a car that becomes visible again continues smoothly
		// from the snapped state.
		TargetEulers = positionEulers.Eulers;
		TargetLocation = positionEulers.Position;
		Speed = positionEulers.Speed;
		//if me not visible
		if(!isMeVisible){
			myTransform.eulerAngles = TargetEulers;
			myTransform.position = TargetLocation;
		}
	}
	

}
/// <summary>
/// Pairs a car's TargetPoint child transform with a generated ID.
/// </summary>
public class AICar {
	public Transform transform;
	GameObject gameObject;

	string ID;

	public AICar(GameObject o){
		gameObject = o;
		// FindChild looks up a child by name and returns null when there is no such child.
		transform = gameObject.transform.FindChild("TargetPoint");

		ID = GenerateRandomID();
	}

	string GenerateRandomID(){
		// Five six-digit numbers joined make a 30-digit string. The int Random.Range excludes its
		// upper bound, so each part lies between 100000 and 999998.
		return(RandomString() + RandomString() + RandomString() + RandomString() + RandomString());
	}

	string RandomString(){
		return(Random.Range(100000,999999).ToString());
	}
}
