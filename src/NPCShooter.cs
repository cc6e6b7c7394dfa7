using UnityEngine;

/// <summary>
/// A computer car's weapons. From the car's CustomStart on it picks an enemy, tells its controller,
/// and fires at it while it can, spending the ammo set in EachCarProperty.
/// </summary>
public class NPCShooter : MonoBehaviour
{
	public WeaponController[] primaryWeapons = new WeaponController[0];
	public WeaponController[] secondaryWeapons = new WeaponController[0];

	[HideInInspector]
	public bool canAttack;
	[HideInInspector]
	public CarControllerv2Parent targetCarControl;

	public float attackDistance = 60f;

	CarControllerv2NPC myCntrl;
	Transform myTargetPoint;
	Transform target;
	float primaryAmmo;
	float secondaryAmmo;

	void CustomStart()
	{
		myCntrl = GetComponent<CarControllerv2NPC>();
		myTargetPoint = transform.FindChild("TargetPoint");
		EachCarProperty ep = GetComponent<EachCarProperty>();
		primaryAmmo = ep.maxPrimaryAmmo;
		secondaryAmmo = ep.maxSecondaryAmmo;
		Invoke("FindEnemy", Random.Range(1f, 3f));
	}

	void FindEnemy()
	{
		target = AICarsData.Instance.GetRandomEnemy(myTargetPoint);
		if (target)
		{
			targetCarControl = target.root.GetComponent<CarControllerv2Parent>();
			canAttack = true;
			// In a race the computer cars keep racing and shoot what comes in front of them.
			myCntrl.NowIWillDestroyTheTarget(Multiplayer_Client.gametype != 0, target);
			Invoke("FindEnemy", Random.Range(8f, 12f));
		}
		else
		{
			Invoke("FindEnemy", 1f);
		}
	}

	void Update()
	{
		if (!myCntrl || !canAttack || !target || myCntrl.destroyed)
			return;
		Vector3 toTarget = target.position - transform.position;
		if (toTarget.magnitude < attackDistance && Vector3.Dot(transform.forward, toTarget.normalized) > 0.9f)
			PrimaryAttacks();
	}

	public void PrimaryAttacks()
	{
		if (primaryAmmo <= 0)
			return;
		foreach (WeaponController w in primaryWeapons)
		{
			if (w.PrimaryAttack())
			{
				primaryAmmo -= 0.1f;
				if (primaryAmmo < 0)
					primaryAmmo = 0;
			}
		}
	}

	public void SecondaryAttacks()
	{
		if (secondaryAmmo <= 0)
			return;
		foreach (WeaponController w in secondaryWeapons)
		{
			if (w.SecondaryAttack())
			{
				secondaryAmmo -= 0.4f;
				if (secondaryAmmo < 0)
					secondaryAmmo = 0;
			}
		}
	}
}
