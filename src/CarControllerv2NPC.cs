/*
 * Drives a computer-controlled car around a shared loop of waypoints. CustomStart reads tuning
 * from EachCarProperty and takes the waypoints from WayPointsData. It also starts Invoke loops
 * that reschedule themselves: a stall check that respawns the car, top-speed caps and, in death
 * match, random speed changes. Each frame, Update either steers toward the current waypoint or
 * attack target, accelerates and moves, or coasts along the last heading while slowing down.
 * speedOfMovement is state that nearly every method raises, lowers or clamps, and tamperedTopSpeed
 * is the adjustable lower cap applied in Accelerate.
 */
using UnityEngine;
using System.Globalization;
using System;
using System.Collections.Generic;

public class CarControllerv2NPC : CarControllerv2Parent
{

	public Transform[] FrontWheels = new Transform[2];
	
	public Transform TruckTrailer;
	public Vector3 TrailerLocal;


	public float wayPointErrorMultiplier=2;

	/// <summary>
	/// The shared waypoint array from WayPointsData; the car drives to each index in turn and wraps
	/// to 0 after the last.
	/// </summary>
	Vector3[] theWayPoints;
	public int CurrentIndexOfWayPoint;
	/// <summary>
	/// The waypoint actually steered to: the indexed waypoint shifted sideways by randomOffset
	/// through DeviateCheckPoint.
	/// </summary>
	Vector3 currentWayPoint;
	public bool destroyed;
	/// <summary>
	/// Sideways shift in world units; it is rolled again each time the car completes a lap.
	/// </summary>
	public float randomOffset;
	public GameObject carBody;

	Vector3 directionOfMovement;
	Transform myTransform;
	public NPCShooter npcShooter;

	AICar currentCar;

	float widthOfCar;
	DamageRenderer myDmgRenderer;
	float randomOffsetMultiplifer;
	public bool canMoveAndControl;
	public Transform TargetToShoot;
	/// <summary>
	/// When true, Rotation aims at TargetToShoot instead of the waypoint, and the waypoint
	/// tolerance stays fixed at 28.
	/// </summary>
	bool toAttackOnTarget;
	/// <summary>
	/// Half-width of the square, in X and Z, within which a waypoint counts as reached.
	/// </summary>
	float errorCheck;
	/// <summary>
	/// Speed cap below carProperties.topSpeed, lowered by RunBelowPlayerSpeed or
	/// CheckInDueTimeForSpeedBreaker.
	/// </summary>
	float tamperedTopSpeed;


	void GetRandomOffset()
	{
		// The integer Range gives -10 to 9, so with multiplier 1 the offset is one of those whole
		// numbers, and with 0.1 it is -1.0 to 0.9.
		randomOffset = (UnityEngine.Random.Range(-10,10)) * randomOffsetMultiplifer;
	}

	/// <summary>
	/// Shifts v sideways, perpendicular to the XZ direction toward next, by randomOffset. Example:
	/// v (0,0,0), next (0,0,10) gives direction (0,10), perpendicular (1,0), so an offset of 3
	/// returns (3,0,0).
	/// </summary>
	Vector3 DeviateCheckPoint(Vector3 v,Vector3 next)
	{
		Vector2 offSetVector;

		Vector2 nextDir;
		Vector2 nextPerpendicular;
		Vector3 checkPoint;

		nextDir = new Vector2 (next.x, next.z) - new Vector2 (v.x, v.z);
		nextPerpendicular = new Vector2 (nextDir.y, -nextDir.x);
		nextPerpendicular.Normalize ();
		offSetVector = (nextPerpendicular);

		checkPoint = new Vector3 (offSetVector.x, 0, offSetVector.y);
		return v + (checkPoint * randomOffset);
	}



	void Awake()
	{
		// Detaches from any parent so the car's world-space moves are its own.
		transform.parent = null;
	}

	void Start()
	{
		transform.parent = null;
	}

	void RandomSpeedChangeAI()
	{
		// Within 8 seconds of the last hit, a coin flip may drop the speed to 1–5; otherwise an
		// attacking car matches the target's speed within ±2.
		if (Time.time - myDmgRenderer.lastHitTime < 8) {
			if(UnityEngine.Random.Range(0,2) == 0)
			{
				speedOfMovement = UnityEngine.Random.Range(1f,5);
			}
		}
		else if(toAttackOnTarget)
		{
			speedOfMovement =  npcShooter.targetCarControl.speedOfMovement + UnityEngine.Random.Range(2f,-2f);
		}
		// Reschedules itself every 2–5 seconds, so once started the loop never stops.
		Invoke("RandomSpeedChangeAI",UnityEngine.Random.Range(2f,5f));
	}

	void CustomStart()
	{

		print (gameObject.name + " is activated!! Me!!");


		myDmgRenderer = GetComponent<DamageRenderer>();
		npcShooter = GetComponent<NPCShooter> ();
		print ("----GameType : ------" + Multiplayer_Client.gametype);

		// The random speed loop runs only in death match games.
		if(Multiplayer_Client.gametype == GameType.DeathMatch)
		{
			Invoke ("RandomSpeedChangeAI", UnityEngine.Random.Range (5, 10));
		}

		if(TruckTrailer)
		{
			// Stores the trailer's position in the car's local space so ResetPosition can put the
			// trailer back behind the car.
			TrailerLocal =  transform.InverseTransformPoint(TruckTrailer.position);
		}

		EachCarProperty cartProperties = GetComponent<EachCarProperty>();
		

		// NPCs always drive with the minimum acceleration, handling and top speed of their car,
		// with fixed drift drag 4 and steer factor 2.
		carProperties = new CarProperties();
		carProperties.acceleration = cartProperties.minAcceleration;
		carProperties.driftDrag = 4;
		carProperties.steerFactor = 2;
		carProperties.topSpeed = cartProperties.minTopSpeed;
		carProperties.Handling = cartProperties.minHandling;

		print ("Speed Of "+name+" :: "+ carProperties.topSpeed);
		// Must follow the carProperties setup, since it copies topSpeed into tamperedTopSpeed.
		ResetSpeedBreakerData ();
		widthOfCar = GetComponent<BoxCollider> ().size.x *transform.localScale.x;
		randomOffsetMultiplifer = 1;
		if(Application.loadedLevelName == "MainGameScene2")
		{
			randomOffsetMultiplifer = 0.1f;
			print ("Random Offset :: "+randomOffset);
		}

		destroyed = false;
		GetRandomOffset ();
		currentCar = new AICar (this.gameObject);
		directionOfMovement = Vector3.forward;
		myTransform = transform;
		theWayPoints = WayPointsData.Instance.WayPoints;
		CurrentIndexOfWayPoint = 0;
		// Needs at least two waypoints, because index 1 sets the direction of the first offset.
		currentWayPoint = DeviateCheckPoint(theWayPoints[0],theWayPoints[1]);
		enabled = true;


		// The car is added to AICarsData.allAICars only after one second, not right away.
		Invoke ("AddCarData", 1);
		Invoke ("CheckSpeed", UnityEngine.Random.Range (1f, 2));
		GetComponent<AudioSource> ().Play ();

		print (gameObject.name + " no error!! Active");
	}

	void CheckSpeed()
	{
		if (enabled) {
				// A car stuck at zero speed is respawned after 4 seconds; the IsInvoking check
				// keeps repeated checks from stacking several resets.
				if (speedOfMovement <= 0 && !IsInvoking ("ResetPosition")) {
						Invoke ("ResetPosition", 4);
				}
		}

		Invoke ("CheckSpeed", UnityEngine.Random.Range (1f, 2));
	}

	void AddCarData()
	{
		AddToList ();
	}

	

	/// <summary>
	/// Re-tests ground contact on only about one frame in twenty (Range 0–19 equal to 0). Control
	/// is allowed when a 2-unit ray straight down from the car hits anything.
	/// </summary>
	void CheckIfCanMoveAndControl()
	{
		if (UnityEngine.Random.Range (0, 20) != 0) {
			return;		
		}

		Transform t = myTransform;
		if (Physics.Raycast (t.position, -t.up, 2)) {
			canMoveAndControl = true;		
		} else {
			canMoveAndControl = false;		

		}
	}

	/// <summary>
	/// Respawns the car at the previous waypoint (waypoint 0 when the index is 0) and faces it
	/// toward the next one, which wraps to 0 after the last.
	/// </summary>
	public void ResetPosition()
	{
		// Clears a respawn that CheckSpeed may have queued, so a direct call doesn't fire twice.
		CancelInvoke ("ResetPosition");
		Vector3 v = theWayPoints[CurrentIndexOfWayPoint ==0? 0 :CurrentIndexOfWayPoint -1];
		Vector3 next = theWayPoints[(CurrentIndexOfWayPoint == theWayPoints.Length-1)? 0 :CurrentIndexOfWayPoint +1];
		int layerMask = (1<<11);
		
		// Casting from 5 units up finds the ground even when the stored waypoint sits slightly
		// below it.
		v.y += 5;
		RaycastHit hit;
		// Only layer 11 counts as ground for the respawn.
		if( Physics.Raycast( new Ray( v, Vector3.down ), out hit, Mathf.Infinity, layerMask) )
		{
			v.y = hit.point.y + 1f;
		}

		destroyed = false;
		myTransform.position = v;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;


		// Levelling the look target with the car keeps LookAt from pitching the body.
		next.y = myTransform.position.y;
		myTransform.LookAt (next);

		if(TruckTrailer)
		{
			TruckTrailer.position = myTransform.TransformPoint(TrailerLocal);
			// The trailer is aimed at a point 10 units ahead of the car, so it lines up with the
			// car's new heading.
			TruckTrailer.LookAt (myTransform.position + (myTransform.forward*10));
			TruckTrailer.GetComponent<Rigidbody>().velocity = Vector3.zero;
			TruckTrailer.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		}
	}

	public void RemoveFromList()
	{

		AICarsData.Instance.allAICars.Remove (currentCar);
	}

	public void AddToList()
	{

		AICarsData.Instance.allAICars.Add (currentCar);
	}

	/// <summary>
	/// Attacking fixes the waypoint tolerance at 28, so CheckForNextWayPoint stops rolling it
	/// between 5 and 10.
	/// </summary>
	public void NowIWillDestroyTheTarget(bool doAttack,Transform target)
	{
		TargetToShoot = target;
		toAttackOnTarget = doAttack;
		if (toAttackOnTarget) {
			errorCheck = 28;
		}
	}

	void Update()
	{
		// Engine pitch follows speed on every frame, whatever the control state.
		CarSoundManipulation.Pitch (GetComponent<AudioSource> (), speedOfMovement);
		if (canMoveAndControl) 
		{
			// Only a car with ground contact that isn't destroyed steers and drives; otherwise it
			// keeps sliding along directionOfMovement while losing 10 speed per second.
			if (!destroyed) {
				Rotation ();
				Accelerate ();
				Movement ();
			}
			else
			{
				MovementPhysics ();
				Decelerate();
			}
		} 
		else 
		{
			MovementPhysics();
			Decelerate();
		}

		CheckIfCanMoveAndControl ();
	}

	/// <summary>
	/// Square test on X and Z only; height is ignored. Example: a difference of (3,100,4) with
	/// error 5 passes.
	/// </summary>
	public bool ApproximateCheck_NO_Y(Vector3 v1,Vector3 v2,float error)
	{
		Vector3 t = v1 - v2;

		if(Mathf.Abs (t.x) > error) return false;

		if(Mathf.Abs (t.z) > error) return false;

		return true;
	}

	void CheckForNextWayPoint()
	{
		Vector3 currentPos;
		currentPos = myTransform.position;

		if(!toAttackOnTarget)
		{
			// A new tolerance of 5–9 (integer Range) is drawn on each call while not attacking.
			errorCheck = UnityEngine.Random.Range(5,10);
		}
		
		

		// The tolerance grows with speed through Log10, but never drops below the base. Speed 50
		// gives 1.7, so a tolerance of 7 becomes 11.9. Speed 5 gives 0.7 and speed 0 gives
		// negative infinity, and both are raised to 1.
		float multiplier = Mathf.Log10 (speedOfMovement > 0 ? speedOfMovement : 0);
		if (multiplier <= 1f) {
			multiplier = 1f;		
		}
		if (ApproximateCheck_NO_Y (currentPos, currentWayPoint,errorCheck * multiplier)) {
			CurrentIndexOfWayPoint++;
			if(CurrentIndexOfWayPoint == theWayPoints.Length)
			{
				CurrentIndexOfWayPoint = 0;
				// A new sideways offset is rolled for each lap.
				GetRandomOffset();
			}
			currentWayPoint = DeviateCheckPoint(theWayPoints[CurrentIndexOfWayPoint],theWayPoints[(CurrentIndexOfWayPoint == theWayPoints.Length-1)? 0 :CurrentIndexOfWayPoint +1]);

			// Brakes slightly when a waypoint is reached; below speed 1 the Log10 would be negative,
			// so it counts as zero there.
			speedOfMovement -= 3*Time.deltaTime *(Mathf.Max(0, Mathf.Log10(speedOfMovement)))*TimeExtended.timeScale[0];
			if(speedOfMovement < 0) speedOfMovement = 0;

		}
	}

	/// <summary>
	/// Turns the car toward its waypoint, or toward the target while attacking. Turning is skipped
	/// when the point lies less than 1 unit to either side in the car's local space.
	/// </summary>
	void Rotation()
	{
		Vector3 v = currentWayPoint;
		if (toAttackOnTarget) {
			v = TargetToShoot.position;

			float deltaHeight = v.y -myTransform.position.y;
			if(deltaHeight < 0) deltaHeight *= -1;
			// A target more than 5 units above or below disables shooting, and the car holds its
			// heading for that frame.
			if(deltaHeight > 5)
			{
				npcShooter.canAttack = false;
				return;
			}
		}
 
		v.y = myTransform.position.y;

		Vector3 dif2 = v - myTransform.position;

		Vector3 localT = myTransform.InverseTransformPoint (v);
		if(Mathf.Abs(localT.x) < 1)
		{
			return;
		}

		Quaternion q;
		q = Quaternion.LookRotation (dif2);
		float multiplier = 1f;
		// Above speed 10, speed drops by the yaw gap in degrees times 0.07 per second, but not
		// below 10. Example: a 90° gap at deltaTime 0.02 removes 0.126.
		if (speedOfMovement >10) {
			speedOfMovement -= Time.deltaTime*VectorXZDifference(myTransform.eulerAngles,q.eulerAngles)*0.07f*TimeExtended.timeScale[0];
			if(speedOfMovement <10) speedOfMovement = 10;		
		}
		// Turning uses the car's handling as the Slerp rate, cut to 30% while attacking.
		myTransform.rotation = Quaternion.Slerp (myTransform.rotation, q, Time.deltaTime*carProperties.Handling*(toAttackOnTarget?0.3f:1) * multiplier );
	}

	public static float VectorXZDifference(Vector3 v1, Vector3 v2)
	{
		// Only the Y (yaw) angles are compared; DeltaAngle gives the shortest signed gap, so 350
		// and 10 give 20.
		return Mathf.DeltaAngle (v1.y, v2.y);


	}

	static bool isMore180(float v)
	{
		return (v > 180)?true:false;
	}

	/// <summary>
	/// When exactly one angle is above 180, the larger one is moved down by 360 if that shortens
	/// the gap. Example: t 350 and s 10 give |10-350| = 340 against 20, so t becomes -10.
	/// </summary>
	static void CorrectAngle(ref float t,ref float s)
	{
		bool bt = isMore180 (t);
		bool bs = isMore180 (s);
		if(bt != bs)
		{
		    if (bt) 
			{
				if (Mathf.Abs (s - t) > Mathf.Abs (s + (360 - t))) {
					t -= 360;
				}
			} 
			else 
			{
				if (Mathf.Abs (s - t) > Mathf.Abs (t + (360 - s))) {
					s -= 360;
				}

			}
		}
	}

	public static Vector3 LerpEulerAngle(Vector3 _from,Vector3 _to,float t)
	{
		Vector3 to = _to;
		Vector3 from = _from;
		CorrectAngle (ref to.x, ref from.x);
		CorrectAngle (ref to.y, ref from.y);
		CorrectAngle (ref to.z, ref from.z);

		// Each axis moves toward the target by its gap clamped to ±1, times t. So from y 10 toward
		// 350 (corrected to -10), y becomes 10 - t.
		from.x +=  Mathf.Clamp((to.x - from.x),-1,1)*t;
		from.y +=  Mathf.Clamp((to.y - from.y),-1,1)*t;
		from.z +=  Mathf.Clamp((to.z - from.z),-1,1)*t;

		return from;
	}

	void InputGame()
	{
		Input_Touch ();
	}

	void InputPC()
	{
		if(AIS.InputX.GetKey(KeyCode.A)){
			Steer (-carProperties.steerFactor);
		}
		else if(AIS.InputX.GetKey(KeyCode.D)){
			Steer (carProperties.steerFactor);
		}
		else
		{
			Steer (0);
		}	
	}

	void Input_Touch()
	{
		if(!AIS.InputX.enabled)
			return;

		Vector3 accelerationVector;

		accelerationVector = Input.acceleration;

		float dataX;
		dataX = accelerationVector.x;

		// Tilt within ±0.1 is a dead zone; beyond it the car steers with full steer factor toward
		// the side of the tilt.
		if(Mathf.Abs(dataX)>0.1f)
		{
			Steer(carProperties.steerFactor* Mathf.Sign(dataX));

		}
		else
		{
			Steer(0);
		}
	}

	int SpeedBreakerCounter;

	void ResetSpeedBreakerData()
	{
		SpeedBreakerCounter = 0;
		tamperedTopSpeed = carProperties.topSpeed;

		// Game type 0 caps the speed against the player's; every other type checks speed breakers
		// instead.
		if (Multiplayer_Client.gametype == 0) {
			Invoke ("RunBelowPlayerSpeed", 2);		
		} else {
			Invoke ("CheckInDueTimeForSpeedBreaker",0.5f);
		
		}

	}

	void RunBelowPlayerSpeed()
	{
		// Only an NPC whose top speed is above the player's is capped. Example: NPC 40 and player
		// 30 give max 10, so the cap is 40 minus 0–11, which is 29 to 40.
		if(carProperties.topSpeed > CarControllerv2.topSpeedOfMainPlayer+0.0f)
		{
			float max = carProperties.topSpeed - CarControllerv2.topSpeedOfMainPlayer;
			tamperedTopSpeed = carProperties.topSpeed -UnityEngine.Random.Range(0,max*1.1f);
		}


		Invoke ("RunBelowPlayerSpeed", UnityEngine.Random.Range(2f,3f));
	}

	void CheckInDueTimeForSpeedBreaker()
	{
		// On map 1 this returns without rescheduling, so the speed breaker check stops for good
		// there.
		if(MapSelectionScreen.mapIndex == 1)
		{
			return;
		}
		float factor;
		// The counter is passed by ref so SpeedBreakerManager can update it between calls. A
		// factor of -1 or one above top speed restores the full top speed; any other factor
		// becomes the cap.
		if(SpeedBreakerManager.Instance.CarInSpeedBreaker(myTransform.position,ref SpeedBreakerCounter,out factor))
		{
			if(factor > carProperties.topSpeed)
			{
				tamperedTopSpeed = carProperties.topSpeed;
			}
			else
			{
				tamperedTopSpeed = (factor == -1)?carProperties.topSpeed :factor ;
			}
		}
		Invoke ("CheckInDueTimeForSpeedBreaker", UnityEngine.Random.Range(1f,1.5f));
	}

	public void Accelerate()
	{
		speedOfMovement += Time.deltaTime * carProperties.acceleration*TimeExtended.timeScale[0];
		if(speedOfMovement > tamperedTopSpeed)
			speedOfMovement = tamperedTopSpeed;
		// A top speed lowered after the start, as the boss's, holds as well.
		if(speedOfMovement > carProperties.topSpeed)
			speedOfMovement = carProperties.topSpeed;

	}

	public void Decelerate()
	{
		// Loses 10 speed units per second, scaled by TimeExtended.timeScale[0].
		speedOfMovement -= 10 * Time.deltaTime*TimeExtended.timeScale[0];
		
		if(speedOfMovement < 0)
		{
			speedOfMovement = 0;
		}
	}

	public void Movement()
	{
		// The flat heading is stored so MovementPhysics can keep coasting along it after control
		// is lost.
		directionOfMovement = myTransform.forward;
		directionOfMovement.y = 0;
		myTransform.Translate (directionOfMovement * Time.deltaTime * speedOfMovement*TimeExtended.timeScale[0], Space.World);

		if(!destroyed)
		CheckForNextWayPoint ();
	}

	public void MovementPhysics()
	{
		transform.Translate (directionOfMovement * Time.deltaTime * speedOfMovement*TimeExtended.timeScale[0], Space.World);	

	}

	float currentSteerAngle;
	public void Steer(float intensity)
	{
		// Any steering input bleeds speed by driftDrag per second.
		if(intensity != 0) 
		speedOfMovement -= Time.deltaTime * carProperties.driftDrag*TimeExtended.timeScale[0];
		

		{
			// The steer value eases toward the input. It then rotates the car by that many degrees
			// per call, with no deltaTime factor. The front wheels are turned to ten times the
			// value, so a steer factor of 2 approaches 20°.
			currentSteerAngle = Mathf.Lerp (currentSteerAngle, intensity, Time.deltaTime * carProperties.Handling*TimeExtended.timeScale[0]);
		}
		transform.Rotate( (Vector3.up * (currentSteerAngle)));
		Vector3 euler = Vector3.up * (currentSteerAngle) *10;

		FrontWheels[0].localEulerAngles = euler;
		FrontWheels[1].localEulerAngles = euler;
	}

	public Vector3[] StringToVectorArray(string data)
	{
		string[] a = data.Split ('\n');
		List <Vector3> l= new List<Vector3>();
		// The last split element is skipped, so the data is expected to end with a newline.
		// The floats are read with a point, whatever the device's culture.
		for (int i=0; i<a.Length-1; i++) {
			// Each line must hold x,y,z; float.Parse throws on a line without three numbers.
			string[] b = a[i].Split(',');
			l.Add( new Vector3 (float.Parse(b[0], CultureInfo.InvariantCulture),float.Parse(b[1], CultureInfo.InvariantCulture),float.Parse(b[2], CultureInfo.InvariantCulture)));
		}

		Vector3[] tr = l.ToArray();
		l.Clear ();

		return tr;
	}

}
