/*
 * Aims a turret at enemy cars and fires hitscan shots at them. Scan runs on timers, picks a random
 * enemy from AICarsData (excluding its own TargetPoint) and keeps it only while a line cast
 * reaches it. Update turns toward the target and calls Attack when the barrel is within 5°. Attack
 * rate-limits shots, sends AquireDamage to whatever the ray hits, places a pooled particle at the
 * hit point and flashes the muzzle briefly.
 */
using UnityEngine;

public class IntelligentTurret : MonoBehaviour {

	public float delayBetweenHit;
	public int ParticlePoolIndex;
	public float Power;
	public Vector2 MaxMinYAngle;
	public Vector2 MaxMinXAngle;

	public GameObject MainObject;
	Transform AimPoint;

	Transform myTransform;

	Transform exclude;

	bool doAttack;

	public Transform Enemy;

	float minDotproduct;
	public Renderer Muzzel;

	float TimeLastShooted;
	// Use this for initialization
	void Start () {
		myTransform = transform;
		AimPoint = transform.FindChild ("AimPoint");
		Invoke ("PostInit", 0.1f);
	}

	void PostInit()
	{
		// The cosine of 5°, about 0.996; a dot product above it means the aim is within 5° of the
		// target.
		minDotproduct = Mathf.Cos (5 * Mathf.Deg2Rad);
		// Excludes the turret's own car from target selection.
		exclude = MainObject.transform.FindChild("TargetPoint");
		Invoke ("Scan", UnityEngine.Random.Range (0.5f, 2));
	}
	void Scan()
	{
		if (!doAttack) {
						Enemy = AICarsData.Instance.GetRandomEnemy (exclude);

						if (Enemy) {
								RaycastHit hit;
								if (Physics.Linecast (AimPoint.position, Enemy.position, out hit)) {
										Transform t = hit.transform;
										// The cast counts as clear when it first hits the enemy
										// itself or one of its parents.
										if (Enemy.IsChildOf (t)) {
												doAttack = true;
										} else {
												Enemy = null;
												doAttack = false;
										}
								} else {
										Enemy = null;
										doAttack = false;
								}
						}
						// Without a target the scan repeats every 0.3–0.5 seconds; with one it
						// repeats every 2–4 seconds.
						Invoke ("Scan", UnityEngine.Random.Range (0.3f, 0.5f));
				} 
		else {
				RaycastHit hit;
				// While attacking, a blocked line drops the target, but a cast that hits nothing
				// keeps it.
				if (Physics.Linecast (AimPoint.position, Enemy.position, out hit)) {
										Transform t =hit.transform;
										if (!Enemy.IsChildOf (t)) {
												Enemy = null;
												doAttack = false;
										}
								}
				Invoke ("Scan", UnityEngine.Random.Range (2f, 4));
		
		}

	}

	void Update () {
		if (doAttack) {
			Vector3 fromV;
			Vector3 toV;
			fromV = AimPoint.forward;
			toV = (Enemy.position - AimPoint.position).normalized;
			
			if(Vector3.Dot(toV,fromV)> minDotproduct)
			{
				Attack();
			}
			
			Quaternion q;
			q = Quaternion.LookRotation (Enemy.position - myTransform.position);
			myTransform.rotation = Quaternion.Slerp (myTransform.rotation, q, Time.deltaTime * 3);

			Vector3 e = myTransform.localEulerAngles;
			// Going past the lower yaw limit clamps the angle and ends the attack; going past the
			// upper limit only clamps.
			if (e.y < MaxMinYAngle.x) {
				e.y = MaxMinYAngle.x;
				doAttack = false;
				myTransform.localEulerAngles =e;
			} else if (e.y > MaxMinYAngle.y) {
				e.y = MaxMinYAngle.y;
				myTransform.localEulerAngles =e;
			}
		}
	}

	void Attack()
	{
		float t = Time.time;
		// Fires at most once per delayBetweenHit seconds; the time is recorded even when the
		// 100-unit ray misses.
		if (t - TimeLastShooted > delayBetweenHit) {
						RaycastHit hit;
						if (Physics.Raycast (myTransform.position, myTransform.forward, out hit, 100)) {
								Collider c = hit.collider;
								Vector3 position = hit.point;
								c.SendMessage ("AquireDamage", new DamageData (MainObject.transform, Power, AssignAllInGameStart.Instance.TransformToID [MainObject.transform]), SendMessageOptions.DontRequireReceiver);
								GameObject o = ThePoolManager.Instance.allPools [ParticlePoolIndex].GetObject ();
								o.transform.position = position;
								// The effect is parented to the hit collider so it moves with the
								// object that was hit.
								o.transform.parent = c.transform;
								o.SetActive (true);
						}
			TimeLastShooted = t;
			if(!Muzzel.enabled)
			{
				Muzzel.enabled = true;
				// Shows the muzzle renderer for 0.03 seconds per shot.
				if(!IsInvoking("HideMuzzel"))
				Invoke("HideMuzzel",0.03f);
			}
						
				}
	}

	void HideMuzzel()
	{
		Muzzel.enabled = false;
	}
}
