/*
 * Tracks a car's health and shows damage through the "_Factor" float on a per-car copy of its
 * material. It also handles the car's destruction and revival, both locally and through messages
 * to multiplayer peers. Start clones the material, registers the car, and schedules delayed setup
 * plus self-repeating Invoke loops for lap checks and pose broadcasts. AquireDamage handles every
 * hit: on a networked copy (isMP) it shows the hit and forwards it, while otherwise health at or
 * below zero swaps the body for _BrokenCar, explodes and schedules Revive. MultiplayerShouldBlast
 * and MultiplayerShouldRevive repeat those steps when a peer reports them.
 */
using UnityEngine;

[AddComponentMenu("Wheels Of Steel/Add Damage Renderer")]
public class DamageRenderer : MonoBehaviour
{
	public float Health = 10;
	public Renderer currentRenderer;

	/// <summary>
	/// Per-car clone made in Start; every damage visual writes to it, so other cars that share the
	/// original material are unaffected.
	/// </summary>
	[HideInInspector] public Material currentMaterial;
	private Transform myTransform;
	private AudioSource hitAudioSource;
	private AudioClip _Blast;
	private AudioClip[] _hitSounds;
	/// <summary>
	/// Fetched from SoundManager on first use and cached after that.
	/// </summary>
	public AudioClip Blast
	{
		get
		{
			if(! _Blast)
			{
				_Blast = SoundManager.Instance.CarExplosion;
			}
			return _Blast;
		}
	}
	
	/// <summary>
	/// The first read also stores the clip count. In AquireDamage this getter runs before the index
	/// expression, so NumberIfHitSounds is already set when Random.Range reads it.
	/// </summary>
	private AudioClip[] hitSounds 
	{
		get
		{
			if(_hitSounds == null)
			{
				_hitSounds = SoundManager.Instance.hitSounds;
				NumberIfHitSounds = _hitSounds.Length;
			}
			return _hitSounds;
		}
	}
	private int NumberIfHitSounds;
	public CarControllerv2NPC carCntrol;
	
	public bool isMainPlayer;

	public CarControllerv2 mainCarCntrl;

	public float MaxHealth;
	/// <summary>
	/// Set in PostInit, 0.1 s after Start; it maps health onto the 0..1 damage factor.
	/// </summary>
	private float MaxHealthInverse;

	public int LapNumber = 0;
	public int carIndex = 5;
	public GameObject finalExplosionPrefab;
	public int Rank = -1;

	public bool isMP;
	public string carIdIfMultiplayer = "none";
	public string MyName;
	public TextMesh myNameText;
	private int MyLayer;

	public int LapCheckPointCounter = 0;

	/// <summary>
	/// Runs 3 s after Start. It moves the name label under a new holder two units higher and turns
	/// it 180 degrees, then a NameTextAlignment keeps that holder at the offset from this car.
	/// </summary>
	private void NameTextProcess()
	{
		GameObject g = new GameObject("NameTextParent");
		g.transform.parent = transform;
		Vector3 orignalPosition;

		Vector3 v = myNameText.transform.localPosition + Vector3.up * 2;
		g.transform.localPosition = v;
		orignalPosition = v;
		myNameText.transform.parent = g.transform;
		myNameText.transform.localEulerAngles = new Vector3(0,180,0);
		NameTextAlignment nt = g.AddComponent<NameTextAlignment>();
		nt.Target = transform;
		nt.offset = orignalPosition;
	}

	/// <summary>
	/// Runs 0.1 s after Start. AquireDamage and the blast handlers play through hitAudioSource,
	/// which exists only once this has run.
	/// </summary>
	private void AllocateCarSounds()
	{
		GetComponent<AudioSource>().clip = SoundManager.Instance.carRepeat;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
		GameObject g = new GameObject("temp");
		g.transform.parent = transform;
		g.transform.localPosition = Vector3.zero;
		hitAudioSource = g.AddComponent<AudioSource>();
		// Hits and blasts play on this child source at pitch 0.8, while the engine loop keeps the
		// main source at 0.7.
		hitAudioSource.rolloffMode = AudioRolloffMode.Custom;
		hitAudioSource.pitch = 0.8f;
	}
	
	void Start () 
	{
        death_Method_Called = false;
		GetComponent<AudioSource>().pitch = 0.7f;
		Invoke ("AllocateCarSounds", 0.1f);
		MyLayer = gameObject.layer;
		// In multiplayer the local player's own car hides its name. Offline, a car carrying
		// CarControllerv2 hides it, and every other car shows MyName.
		if(MultiplayerLogic.isMultiplayer)
		{
			if(! isMainPlayer)
			{
				myNameText.text = MyName;
			}else
			{
				myNameText.text = string.Empty;
			}
		}else
		{
			if(GetComponent<CarControllerv2>())
			{
				myNameText.text = string.Empty;
			}else
			{
				myNameText.text = MyName;
			}
		}

		// Keyed by transform, so registering the same car twice makes Dictionary.Add throw.
		AssignAllInGameStart.Instance.CarTransformToPlayerName.Add(transform, MyName);
		Invoke("NameTextProcess", 3);
		if(isMainPlayer)
		{
			Color c = Color.green;
			c.a = 0.6f;
			SetColorOfMyName(c);
		}else
		{
			Color c = Color.red;
			c.a = 0.6f;
			SetColorOfMyName(c);
		}

		RaceUI.allCarsDamageRenderer.Add (this);
		myTransform = transform;
		Health = MaxHealth;
		// The shared material is cloned, the renderer is pointed at the clone, and the original is
		// unloaded, so the damage tint stays per car.
		Material _material = currentRenderer.sharedMaterial;

		currentMaterial = new Material (_material);
		currentMaterial.name = _material.name + "_" + name;
		currentRenderer.sharedMaterial = currentMaterial;
		Resources.UnloadAsset(_material);
		_material = null;
		Resources.UnloadUnusedAssets();
        if (IOSUtility.isLowDevice())
        {
            currentMaterial.shader = Shader.Find ("PrileTec/CarBodyLow");
        }

		// PostInit resets the tint and computes MaxHealthInverse.
		Invoke("PostInit",0.1f);
		// The cars this device drives send their poses to their copies on the peers.
		if(MultiplayerLogic.isMultiplayer && !isMP)
			Invoke("SendPositionEulers", 0.2f);

		// Lap polling runs only in game type 0, at random 0.1–0.5 s intervals.
		if(Multiplayer_Client.gametype == 0)
			Invoke ("CheckLapTrigger", Random.Range(0.1f, 0.5f));
		
		// Parented under _BrokenCar, so the explosion becomes visible only when the wreck is
		// activated.
		GameObject g = (GameObject)Instantiate(finalExplosionPrefab);
		g.transform.parent = _BrokenCar.transform;
		g.transform.localPosition = Vector3.zero;
		g.SetActive(true);	

        // A copy whose object name contains the same tag MultiplayerLogic puts in computer-car ids
        // is treated as a computer car. Any other copy is another device's main car, and this
        // choice sets the message target in AquireDamage.
        if (isMP)
        {
            if (gameObject.name.ToLower().Contains("_theaicarsonly_"))
            {
                ifMultiplayerTheIsItMain = false;
            }
            else
            {
                ifMultiplayerTheIsItMain = true;
                print(" I m main player in other side " + myCntrl.carIdIfMultiplayer);
            }
        }
	}
	
	/// <summary>
	/// Once called, it re-invokes itself every second and pins the car to the world origin until
	/// CancelInvoke.
	/// </summary>
	void SetToZero () {
		myTransform.position = Vector3.zero;
		Invoke ("SetToZero", 1);
	}

	private GameObject _wrngWay;
	
	private GameObject WrongWay
	{
		get
		{
			if(! _wrngWay)
			{
				_wrngWay = AssignAllInGameStart.Instance.WrongWay;
			}
			return _wrngWay;
		}	
	}



	/// <summary>
	/// These flags keep at most one ShowWrongWay pending and avoid toggling the banner when its
	/// state hasn't changed.
	/// </summary>
	private bool wrongWayVisible = false;
	private bool isInvokingShowWrongWay = false;
	[HideInInspector] public bool isBoss = false;
	[HideInInspector] public BossFightUI bossUIIfBoss;

	public GameObject _BrokenCar;
	
	/// <summary>
	/// Fires 4 s after the car first faces away from its next checkpoint, unless CheckLapTrigger
	/// cancels it first.
	/// </summary>
	private void ShowWrongWay()
	{
		if(! wrongWayVisible)
		{
			
			AssignAllInGameStart.Instance.WrongWay.SetActive(true);
			wrongWayVisible = true;
			isInvokingShowWrongWay = false;
		}
	}

	public bool ifMultiplayerTheIsItMain;

	private void CheckLapTrigger()
	{
		if(isMainPlayer)
		{
			// detect wrong way
			Vector3 checkerPosition = DetectLapChecker.Instance.PositionOfLapChecker(LapCheckPointCounter);
			// A negative local z means the checkpoint is behind the car. For example, a checker at
			// local (0,0,-12) starts the wrong-way countdown.
			float z = myTransform.InverseTransformPoint(checkerPosition).z;
			if(z < 0)
			{
				if(!isInvokingShowWrongWay && !wrongWayVisible)
				{
					Invoke ("ShowWrongWay", 4);
					isInvokingShowWrongWay = true;
				}
			}else
			{
				if(isInvokingShowWrongWay)
				{
					CancelInvoke("ShowWrongWay");
					isInvokingShowWrongWay = false;
				}
				if(wrongWayVisible)
				{
					AssignAllInGameStart.Instance.WrongWay.SetActive(false);
					wrongWayVisible = false;
				}
			}
		}

		// DetectLapChecker advances LapCheckPointCounter through the ref. Exactly one of the two
		// polling loops, CheckLapTrigger or CheckIfLapDone, is pending at any time.
		if(!DetectLapChecker.Instance.CheckLapTrigger(myTransform.position, ref LapCheckPointCounter))
		{
			// call again
			Invoke ("CheckLapTrigger", Random.Range(0.1f, 0.5f));
		}else
		{
			// to reset the checkpoint num at next lap , we wait for some time.
			Invoke ("CheckIfLapDone", Random.Range(0.1f, 0.2f));
		}
	}

	/// <summary>
	/// A lap counts only once the car's z passes ZPosOfLap. The checkpoint counter then resets and
	/// checkpoint polling resumes.
	/// </summary>
	private void CheckIfLapDone()
	{
		if(myTransform.position.z > DetectLapChecker.ZPosOfLap)
		{
			LapNumber++;
			LapCheckPointCounter = 0;
			Invoke ("CheckLapTrigger", Random.Range(0.1f, 0.5f));	
		} else
		{
			Invoke ("CheckIfLapDone", Random.Range(0.1f, 0.2f));
		}
	}
	
	void PostInit()
	{
		// A MaxHealth of 0 gives an infinite inverse.
		MaxHealthInverse = 1 / MaxHealth;
		currentMaterial.SetFloat("_Factor", 0);
	}




	public void RepairAnimated()
	{
		// Only hands MaxHealth to the animation; Health itself is not changed here.
		FullRepairAnimation.Instance.RepairAnimation(MaxHealth);
	}

	public void SetHealthWithVisuals()
	{
		// Clears the damage tint only and leaves Health as it is.
		currentMaterial.SetFloat("_Factor", 0);
	}

	public void Repair()
	{
		Health = MaxHealth;
		currentMaterial.SetFloat("_Factor", 0);
	}
	
	public float lastHitTime;


    bool death_Method_Called;

	void AquireDamage(DamageData d)
	{
        // Blocks further hits from the moment health first reaches zero until Revive clears the
        // flag.
        if (death_Method_Called) return;
		Transform attacFrom = d.AttackFrom;
		float dmg = d.damage;
		Health -= dmg;
		hitAudioSource.PlayOneShot(hitSounds[UnityEngine.Random.Range(0,NumberIfHitSounds)]);
		// The factor is 1 - Health/MaxHealth. For example, MaxHealth 10 and Health 4 give 0.6, and
		// negative health pushes it above 1.
		currentMaterial.SetFloat("_Factor", (1 - Health * MaxHealthInverse));

		// A copy only shows the hit and sends it on, addressed to "Car" for another device's main
		// car and by car id for a computer car. The return skips death handling, which arrives
		// later through MultiplayerShouldBlast.
		if(isMP)
		{
			if(ifMultiplayerTheIsItMain)
			{
				GameCenterMultiplayerBinding.sendMessageToAllPeers("Car","RemoteAquireDamage2", d.toStringFormat(),true);
			}else
			{
				GameCenterMultiplayerBinding.sendMessageToAllPeers(carIdIfMultiplayer,"RemoteAquireDamage2", d.toStringFormat(),true);
			}
			return;
		}
        if (isBoss)
        {
            bossUIIfBoss.SetHealth(Health);
        }
        lastHitTime = Time.time;
		if(Health <= 0)
		{
            death_Method_Called = true;
			if(isMainPlayer)
			{
				AssignAllInGameStart.Instance.smtFollow.enabled = false;
				AssignAllInGameStart.Instance.smtlookAt.enabled = true;
			}
			// A pending Revive prevents a second destruction. Bosses never schedule Revive, so for
			// them only death_Method_Called guards.
			if(! IsInvoking("Revive"))
			{
				hitAudioSource.PlayOneShot(Blast);
				AssignAllInGameStart.Instance.SomeCarDestroyedBySome(attacFrom,gameObject);
				if(MultiplayerLogic.isMultiplayer)
					GameCenterMultiplayerBinding.sendMessageToAllPeers(carIdIfMultiplayer, "MultiplayerShouldBlast", d.attackerId, true);
				// The wreck stays on layer 12 until Revive restores MyLayer.
				gameObject.layer = 12;
				if (isMainPlayer)
				{
					   mainCarCntrl.carBody.SetActive(false);
					_BrokenCar.SetActive(true);
					AIS.InputX.enabled = false;
					mainCarCntrl.destroyed =	 true;	
					mainCarCntrl.RemoveFromList();

				}else
				{
					carCntrol.carBody.SetActive(false);
					_BrokenCar.SetActive(true);
					carCntrol.destroyed = true;
					carCntrol.RemoveFromList();
				}

                if (!isBoss)
                {
                    Invoke("Revive", 7);
                }
                // The upward push of 500 is applied at an integer offset of -5..4 units along
                // forward and right, which tips the wreck over.
                GetComponent<Rigidbody>().AddForceAtPosition(Vector3.up* 500, myTransform.position + myTransform.forward*UnityEngine.Random.Range(-5,5) + myTransform.right * UnityEngine.Random.Range(-5,5));
				CreateExplosion();
			}
		}
	}
	
	public CarControllerv2MM myCntrl;

    /// <summary>
    /// Entry point for peers: it decodes the data and runs the full AquireDamage, so the car may
    /// die on this device.
    /// </summary>
    private void RemoteAquireDamage2(string dt)
    {
        DamageData d = DamageData.FromString(dt);
        AquireDamage(d);
    }

    string __from;
    private void LogMultiplayerBlastCallBack()
    {
        AssignAllInGameStart.Instance.ShowMessage("Multiplayer Blasted fromn\n" + __from);
    }

    /// <summary>
    /// Repeats the death steps on a copy through myCntrl, with the attacker resolved by id. No
    /// Revive is scheduled here; the copy waits for MultiplayerShouldRevive.
    /// </summary>
    private void MultiplayerShouldBlast(string from)
    {
        hitAudioSource.PlayOneShot(Blast);
        AssignAllInGameStart.Instance.SomeCarDestroyedBySome(AssignAllInGameStart.Instance.IdtoTransform[from], gameObject);
        gameObject.layer = 12;
        myCntrl.carBody.SetActive(false);
        _BrokenCar.SetActive(true);
        myCntrl.destroyed = true;
        myCntrl.RemoveFromList();
        GetComponent<Rigidbody>().AddForceAtPosition(Vector3.up * 500, myTransform.position + myTransform.forward * UnityEngine.Random.Range(-5, 5) + myTransform.right * UnityEngine.Random.Range(-5, 5));
        CreateExplosion();
    }

    private void MultiplayerShouldRevive()
    {
        Revive();
    }


	/// <summary>
	/// Wrecks a copy without any damage data and schedules its own revive after 7 s, guarded by
	/// IsInvoking.
	/// </summary>
	private void RemoteAquireDamage()
	{
		if(! IsInvoking("Revive"))
		{           
			gameObject.layer = 12;
			myCntrl.carBody.SetActive(false);
			_BrokenCar.SetActive(true);
			myCntrl.destroyed = true;
			Invoke("Revive", 7);
			myCntrl.RemoveFromList();
			GetComponent<Rigidbody>().AddForceAtPosition(Vector3.up* 500, myTransform.position + myTransform.forward*UnityEngine.Random.Range(-5,5) + myTransform.right * UnityEngine.Random.Range(-5,5));
			CreateExplosion();
		}
	}

	public void SetColorOfMyName(Color c)
	{
		myNameText.color = c;
	}
	
	void OnDrawGizmos()
	{
	}

	/// <summary>
	/// Every 0.2 s broadcasts position, euler angles and speed, taken from mainCarCntrl for the
	/// main player and from carCntrol otherwise.
	/// </summary>
	void SendPositionEulers()
	{
		CarControllerv2Parent cntrl = isMainPlayer ? (CarControllerv2Parent)mainCarCntrl : carCntrol;
		GameCenterMultiplayerBinding.sendMessageToAllPeers(carIdIfMultiplayer, "ReceivePositionRotation", new PositionEulers(myTransform.position, myTransform.eulerAngles, cntrl.speedOfMovement).ToStringFormat(), false);
		Invoke("SendPositionEulers", 0.2f);
	}

	void CreateExplosion()
	{
		// A pooled explosion is attached at the car's origin, and the camera shakes.
		GameObject g = ThePoolManager.Instance.allPools[3].GetObject();
		g.transform.parent = myTransform;
		g.transform.localPosition= Vector3.zero;
		g.SetActive(true);
		
		MainCameraShaker.Instance.Shake();
	}

	/// <summary>
	/// Restores health and body through the controller that applies: main player first, then a
	/// networked copy, then an NPC.
	/// </summary>
	void Revive()
	{
		Repair();
		_BrokenCar.SetActive(false);
		if(isMainPlayer)
		{
			mainCarCntrl.carBody.SetActive(true);
			mainCarCntrl.destroyed = false;	
			mainCarCntrl.AddToList();
			mainCarCntrl.ResetPosition();
			AIS.InputX.enabled = true;
			
		}else if(isMP)
		{
			myCntrl.carBody.SetActive(true);
			myCntrl.destroyed =	 false;	
			myCntrl.AddToList();
			myCntrl.ResetPosition();
		}else
		{
			carCntrol.carBody.SetActive(true);
			carCntrol.destroyed =	 false;		
			carCntrol.AddToList();
			carCntrol.ResetPosition();
		}
		gameObject.layer = MyLayer;
        death_Method_Called = false;
		// Only cars this device drives announce their revive, so copies never echo it back.
		if(MultiplayerLogic.isMultiplayer && !isMP)
			GameCenterMultiplayerBinding.sendMessageToAllPeers(carIdIfMultiplayer, "MultiplayerShouldRevive", null, true);
		// Switches the camera back from look-at to follow, undoing the change made at death.
		if(isMainPlayer)
		{
			AssignAllInGameStart.Instance.smtFollow.enabled = true;
			AssignAllInGameStart.Instance.smtlookAt.enabled = false;
		}
	}
}
