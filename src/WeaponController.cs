using UnityEngine;

/// <summary>
/// The mounting points of a weapon on one car, in car space.
/// </summary>
[System.Serializable]
public class WeaponPositionData
{
	public Vector3[] ListOfPoints;
}

[System.Serializable]
public class WeaponProperties
{
	public string Name;
}

/// <summary>
/// A weapon under "-All_Guns", and its copies mounted on cars. A gun hits what is ahead of it; a
/// launcher sends a missile from the pool. Either fires only when its reload time has passed.
/// </summary>
public class WeaponController : MonoBehaviour
{
	public enum weaponType { Primary, Secondary }

	public weaponType WeaponType;
	/// <summary>
	/// Per car index.
	/// </summary>
	public WeaponPositionData[] weaponPosData;
	public int Cost;
	public WeaponProperties myProperties;
	public Bounds SizeOfWholeWeapon;

	public float reloadTime = 0.2f;
	public float damage = 1f;
	public float range = 100f;
	/// <summary>
	/// A launcher of homing missiles takes them from pool 2, plain ones from pool 1.
	/// </summary>
	public bool homingMissiles;

	float timeLastShot = -100f;

	void Start()
	{
		// A mounted turret aims from the car it sits on.
		IntelligentTurret turret = GetComponent<IntelligentTurret>();
		if (turret && transform.root.GetComponent<DamageRenderer>())
		{
			turret.MainObject = transform.root.gameObject;
			turret.enabled = true;
		}
	}

	/// <summary>
	/// The weapon's size, centred on where it stands.
	/// </summary>
	public Bounds GetFinalBounds()
	{
		return new Bounds(transform.position, SizeOfWholeWeapon.size);
	}

	bool Reloaded()
	{
		if (Time.time - timeLastShot < reloadTime)
			return false;
		timeLastShot = Time.time;
		return true;
	}

	public bool PrimaryAttack()
	{
		if (!Reloaded())
			return false;
		Transform car = transform.root;
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, range))
		{
			hit.collider.SendMessage("AquireDamage", new DamageData(car, damage, AssignAllInGameStart.Instance.TransformToID[car]), SendMessageOptions.DontRequireReceiver);
		}
		if (Constants.isSoundOn)
			AudioSource.PlayClipAtPoint(SoundManager.Instance.BulletOneShot, transform.position);
		return true;
	}

	public bool SecondaryAttack()
	{
		if (!Reloaded())
			return false;
		Transform car = transform.root;
		GameObject missile = ThePoolManager.Instance.allPools[homingMissiles ? 2 : 1].GetObject();
		missile.transform.position = transform.position;
		missile.transform.rotation = transform.rotation;
		// MissileController.Exclude reads the car from the missile's parent.
		missile.transform.parent = car;
		missile.SetActive(true);
		if (Constants.isSoundOn)
			AudioSource.PlayClipAtPoint(SoundManager.Instance.MissileShot, transform.position);
		return true;
	}
}
