/*
 * Drives the player's car each frame by keeping a scalar speed, moving the car along its flattened
 * forward direction and turning it by a smoothed steer angle. Update sets engine pitch, handles
 * the on-screen touch regions and times the reset hint. It then accelerates, reads tilt steering
 * and moves when grounded and not destroyed, or coasts and slows otherwise, and ends with a
 * throttled ground check. At speed, FakePhysicsCheck probes ahead; a hit takes steering away for
 * 0.2 s, turns the car toward a point built from the reflected direction and cuts speed through a
 * friction curve. Update relies on myTransform, carProperties and dmgRenderer, which CustomStart
 * assigns.
 */
using UnityEngine;

public class CarControllerv2 : CarControllerv2Parent {
	public GameObject carBody;
	public Transform [] FrontWheels = new Transform[2];

	Vector3 directionOfMovement;
	Transform myTransform;
	
	AICar currentCar;
	float widthOfCar;
	
	DamageRenderer dmgRenderer;
	public bool canMoveAndControl;
	public bool destroyed;
	/// <summary>
	/// Static, so one value is shared by every instance and readable without a reference;
	/// CustomStart writes the car's starting top speed here.
	/// </summary>
	public static float topSpeedOfMainPlayer;

	/// <summary>
	/// Holds the moment the car stopped being grounded; grounding resets it to -100 so Update's 7
	/// to 9 second hint window cannot match.
	/// </summary>
	float TimeLastNotInControl;
	MainPlayerShooter mainPlrShooter;
	/// <summary>
	/// Point the car turns toward while steeringEnabled is false after a forward probe hit.
	/// </summary>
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
		// When the shared car list singleton is absent, registration is skipped.
		if(AICarsData.Instance){
			AICarsData.Instance.allAICars.Add(currentCar);
		}
	}
/*	**************************************************
 * 
 *	note: here we need to make current transform's parent set to null if it is main player,
 * 			because if the attached car is removed from the scene, this one will be also deleted 
 * 
 * **************************************************/
	void Awake(){
	}
	
	// Use this for initialization
	void Start () {
		transform.parent = null;
	}

	void CustomStart(){
		CoinsManager.NumberOfCoinsCollected = 0;
		CoinsManager.NumberOfCoinsEarned = 0;
		directionOfMovement = Vector3.forward;
		myTransform = transform;
		currentCar = new AICar(gameObject);

		// The collider's local z size is scaled to world units, e.g. size 2 at scale 1.5 gives 3,
		// so the forward probe reaches 9 units.
		widthOfCar = GetComponent<BoxCollider>().size.z * transform.lossyScale.z;
		print(widthOfCar);
		// Registration in the shared list happens one second later through AddCarData.
		Invoke("AddCarData", 1);
		dmgRenderer = GetComponent<DamageRenderer>();

		EachCarProperty eachCarProperty = GetComponent<EachCarProperty>();
		carProperties = new CarProperties();
		carProperties.acceleration = eachCarProperty.minAcceleration;
		carProperties.driftDrag = 4;
		carProperties.steerFactor = 2;
		// Chained assignment stores the starting top speed both in the properties and in the
		// static field.
		topSpeedOfMainPlayer = carProperties.topSpeed = eachCarProperty.minTopSpeed;
		carProperties.Handling = eachCarProperty.minHandling;

		GetComponent<AudioSource>().Play();
		enabled = true;
		AssignAllInGameStart.Instance.ShowMessage("<color=red>Car Ready</color>\nWait for Weapons!!");
	}

	void BrakeLightAnimation(){
		// Cancelling first restarts the timer, so the light stays on until one second after the
		// most recent call.
		if(IsInvoking("MakeLightsOff"))
			CancelInvoke("MakeLightsOff");
		dmgRenderer.currentMaterial.SetFloat("_AlphaLight", 15);
		Invoke("MakeLightsOff", 1);
	}
	void MakeLightsOff(){
		dmgRenderer.currentMaterial.SetFloat("_AlphaLight", 0);
	}

	void CheckIfCanMoveAndControl(){
		// Random.Range with int bounds excludes 10, so the check runs on about one frame in ten.
		if(Random.Range(0,10) != 0)
			return;
		// The car counts as grounded when anything lies within 2 units along its own down axis.
		if(Physics.Raycast(myTransform.position, -myTransform.up, 2)){
			if(!canMoveAndControl && AssignAllInGameStart.Instance.ArrowToR.activeInHierarchy){
				AssignAllInGameStart.Instance.ArrowToR.SetActive(false);
			}
			CancelInvoke("ShowTapOnReset");
			canMoveAndControl = true;
			TimeLastNotInControl = -100;
		}
		else{
			// The time is recorded only on the change from grounded to airborne, so the hint timer
			// counts from leaving the ground.
			if(canMoveAndControl){
				TimeLastNotInControl = Time.time;
			}
			canMoveAndControl = false;
		}
	}

	public void ResetPosition(){
		ResetPositionData resetData = WayPointsData.Instance.GetResetPoint(myTransform.position);
		myTransform.position = resetData.CurrentPos;
		// Levelling NextPos to the reset height makes LookAt give a flat heading with no pitch.
		resetData.NextPos.y = resetData.CurrentPos.y;
		myTransform.LookAt(resetData.NextPos);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		speedOfMovement = 0;
		if(AssignAllInGameStart.Instance.ArrowToR.activeInHierarchy){
			AssignAllInGameStart.Instance.ArrowToR.SetActive(false);
		}
	}

	void TouchControl(){
		// Each touch is tested against every region on its own, so one touch can trigger several
		// actions. Reset and pause fire only on Ended, once per tap, while shooting and braking
		// repeat every frame the touch is held.
		foreach(Touch touch in AIS.InputX.touches){
			Vector2 touchPosition = touch.position;
			if(GameControlsUI.ShootPrimaryRect.Contains(touchPosition)){
				// The shooter component is fetched on first use and cached.
				if(!mainPlrShooter)
					mainPlrShooter = GetComponent<MainPlayerShooter>();
				mainPlrShooter.PrimaryAttacks();
			}
			if(GameControlsUI.ShootSecondaryRect.Contains(touchPosition)){
				if(!mainPlrShooter)
					mainPlrShooter = GetComponent<MainPlayerShooter>();
				mainPlrShooter.SecondaryAttacks();
			}
			if(touch.phase == TouchPhase.Ended && GameControlsUI.ResetRect.Contains(touchPosition)){
				ResetPosition();
			}
			if(GameControlsUI.BrakeRect.Contains(touchPosition)){
				// Braking removes twice the acceleration rate per second.
				DecelerateBrake(carProperties.acceleration * 2);
			}
			if(touch.phase == TouchPhase.Ended && GameControlsUI.PauseRect.Contains(touchPosition)){
				PauseScreen.Instance.Show();
			}
		}
	}

	void ShowTapOnReset(){
		AssignAllInGameStart.Instance.ArrowToR.SetActive(true);
	}

	void Update(){

		CarSoundManipulation.Pitch(GetComponent<AudioSource>(), speedOfMovement);

		TouchControl();

		float _time = Time.time;
		if(carBody.activeInHierarchy){
			// Example: leaving the ground at t=10 schedules the arrow at about t=17 for about
			// t=19. Landing first cancels it through CheckIfCanMoveAndControl.
			if(_time-TimeLastNotInControl > 7 && 
			   _time-TimeLastNotInControl < 9){
				if(!IsInvoking("ShowTapOnReset"))
					Invoke("ShowTapOnReset", 2);
				
			}
		}
		if(canMoveAndControl && !destroyed){
			Accelerate();
			InputGame();
			Movement();
		}
		else{
			// Without control the car keeps translating along the last stored direction while
			// losing 10 units of speed per second.
			MovementPhysics();
			
			Decelerate();
		}

		CheckIfCanMoveAndControl();
	}
	//***********USUAL SPEED AND STEER INPUT*************
	void InputGame(){
		Input_Touch();
	}
	void InputPC(){
		if(AIS.InputX.GetKey(KeyCode.A)){
			Steer(-carProperties.steerFactor);
		}else if(AIS.InputX.GetKey(KeyCode.S)){
			DecelerateBrake(carProperties.acceleration * 2);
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
			// Sideways tilt beyond a 0.1 dead zone steers at 0.4 of steerFactor, e.g. steerFactor
			// 2 gives ±0.8, regardless of how far past the dead zone the tilt goes.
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
			// While steering is disabled, tilt is ignored and the car slerps toward lookatTarget
			// at a rate of 10 times deltaTime.
			Quaternion desiredRotation = Quaternion.LookRotation(lookatTarget - myTransform.position);
			//rotating only the parent of prefab
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, desiredRotation, Time.deltaTime * 10 * TimeExtended.timeScale[0]);
		}
	}
	

	public void Accelerate(){
		// Every rate is multiplied by TimeExtended.timeScale[0], so speed changes and movement
		// scale together with it.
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
	}
	
	//*********USED WHEN SPEED NEEDS TO BE HAMPERED AT HIGH SPEEDS*****
	//********SPECIALLY USED FOR COLLISION WITH STATIC WALLS, AND JUST REDUCE SPEED IN GENERAL*****
	public void DecelerateDirect(float intensity){
		
		// Removes a fraction of the current speed given by the curve, e.g. a curve value of 0.3 at
		// speed 40 leaves 28. The clamp covers curve values above 1.
		speedOfMovement -= speedOfMovement * FrictionCurve.Instance.dotProductToFrictionCurve.Evaluate(intensity);
		if(speedOfMovement < 0){
			speedOfMovement = 0;
		}
		BrakeLightAnimation();
	}
	//********************FORWARD MOVEMENT*************
	void FakePhysicsCheck(){
		int rayMask = 2048;
		// The probe runs only above 20, and on about half of those frames.
		if(speedOfMovement > 20){
			if(Random.Range(0,2) == 0){
				
				RaycastHit hit;
				Vector3 thisPositionCache = myTransform.position;
				
				if(Physics.Raycast(thisPositionCache, directionOfMovement, out hit, widthOfCar * 3, rayMask)){
					// The absolute dot is about 1 for a head-on hit and near 0 for a grazing one,
					// so head-on hits remove more speed.
					float _someScalar = Vector3.Dot(directionOfMovement, hit.normal);
					float _absSomeScalar = Mathf.Abs(_someScalar);
					
					// The target blends 50 units along the reflected direction with 50 along the
					// current forward, so the car turns partly away from the surface.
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
		// The probe uses the unflattened forward; y is zeroed afterwards so the translation stays
		// horizontal even when the car is tilted.
		directionOfMovement = myTransform.forward;
		
		FakePhysicsCheck();
		
		directionOfMovement.y = 0;

		transform.Translate(directionOfMovement * Time.deltaTime * speedOfMovement * TimeExtended.timeScale[0], Space.World);
	}
	void EnableSteer(){
		steeringEnabled = true;
	}
	public void MovementPhysics(){
		// The direction is not refreshed here, so a car without control keeps sliding the way it
		// last moved.
		FakePhysicsCheck();
		transform.Translate(directionOfMovement * Time.deltaTime * speedOfMovement * TimeExtended.timeScale[0], Space.World);
	}
	//********************************************
	//************STEERING*********************
	public void Steer(float intensity){
		if(intensity != 0){
			// Any non-zero steer costs driftDrag units of speed per second.
			speedOfMovement -= Time.deltaTime * carProperties.driftDrag * TimeExtended.timeScale[0];
		}

		float _handling = 1;

		//dont consider handling if the speed is less
		if(speedOfMovement < 20){
			_handling = speedOfMovement * 0.03f;
			_handling = Mathf.Abs(_handling);
		}

		// The angle eases toward the requested intensity and is applied as degrees per frame, not
		// per second.
		currentSteerAngle = Mathf.Lerp(currentSteerAngle, intensity, Time.deltaTime * carProperties.Handling * _handling * TimeExtended.timeScale[0]);
		
		transform.Rotate(Vector3.up * currentSteerAngle * TimeExtended.timeScale[0]);
		
	}
	//*************************************************

}
