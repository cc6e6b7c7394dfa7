/*
 * Fires the player car's primary and secondary weapons and tracks the ammo for each set. Start
 * keeps the component disabled. Nine seconds later, PostStart loads the ammo maxima from
 * EachCarProperty, finds the UI ammo bars and enables the component. Update then eases each bar's
 * X scale toward the ammo fraction. A set with no weapons is flagged missing, so its shots and bar
 * are skipped, and its buttons are hidden after one second.
 */
using UnityEngine;

public class MainPlayerShooter : MonoBehaviour {
	
	public WeaponController[] primaryWeapons ;
	
	public WeaponController[] secondaryWeapons;
	
	Transform myTransform;

	string idIfMultiplayer;

	float maxPrimaryAmmo;
	float maxSecondaryAmmo;

	public float primaryAmmo;
	public float secondaryAmmo;
	
	/// <summary>
	/// Reciprocals of the maxima, so the ammo fraction is a product. Example: max 50 gives 0.02, so
	/// 49 left gives 0.98.
	/// </summary>
	float maxPrimaryAmmoInverse;
	float maxSecondaryAmmoInverse;
	
	float primaryAmmoFactor;
	float secondaryAmmoFactor;
	
	Transform PrimaryAmountParent;
	Transform SecondaryAmountParent;

	bool primaryWepnExist = true;
	bool secondaryWepnExist = true;

	/// <summary>
	/// Refills both sets; the bars then ease back to full width in Update.
	/// </summary>
	public void RefillFullAmmo()
	{
		primaryAmmo = maxPrimaryAmmo;
		secondaryAmmo = maxSecondaryAmmo;
		secondaryAmmoFactor = 1;
		primaryAmmoFactor = 1;
	}

	public void PrimaryAttacks()
	{
		if (primaryAmmo <= 0 || !primaryWepnExist) {
			return;		
		}
		// Each weapon that actually fires costs 0.1 ammo, so two guns firing together use 0.2 per
		// call. Ammo is floored at 0.
		foreach (WeaponController w in primaryWeapons) {
			if (w.PrimaryAttack ()) {
			primaryAmmo -= 0.1f;
							if (primaryAmmo < 0)
				primaryAmmo = 0;
				
			}
			primaryAmmoFactor = primaryAmmo * maxPrimaryAmmoInverse;
		}
	}
	
	public void SecondaryAttacks()
	{
		if (secondaryAmmo <= 0 || !secondaryWepnExist) {
			return;
		}
		foreach (WeaponController w in secondaryWeapons) {
			// Secondary shots cost 0.4 each and also stop at 0.
			if (w.SecondaryAttack ()) {
				
				secondaryAmmo -= 0.4f;
				if (secondaryAmmo < 0)
					secondaryAmmo = 0;
				secondaryAmmoFactor = secondaryAmmo * maxSecondaryAmmoInverse;
				
			}
		}
	}

	void FindAndAllocateAmountTransform()
	{
		if (primaryWepnExist) {
			GameObject goPrimary = GameObject.Find ("PrimaryAmountParent");
			if (!goPrimary) {
				// Tries again every 0.1 seconds until the primary bar object exists, then enables
				// the component.
				Invoke ("FindAndAllocateAmountTransform", 0.1f);
				return;
			}

			PrimaryAmountParent = goPrimary.transform;		
		}
	
		if (secondaryWepnExist) {
			
			SecondaryAmountParent = GameObject.Find ("SecondaryAmountParent").transform; 
		
		}
		// Update reads the bars, so the component turns on only after they are assigned.
		enabled = true;
	}
	// Use this for initialization
	void Start () {
		// Stays disabled until FindAndAllocateAmountTransform has found the bars.
		enabled = false;
		myTransform = transform;
		idIfMultiplayer = GetComponent<CarControllerv2> ().carIdIfMultiplayer;


		if (primaryWeapons == null || primaryWeapons.Length == 0) {
			// An empty array lets the attack loops run over no weapons without null checks.
			primaryWeapons = new WeaponController[0];
			primaryWepnExist = false;
			Invoke("DeactivatePrimary",1);
		}



		if (secondaryWeapons == null || secondaryWeapons.Length == 0) {
			secondaryWeapons = new WeaponController[0];
			secondaryWepnExist = false;
			Invoke("DeactivateSecondary", 1);
		}
		


		// Ammo is only loaded after nine seconds; until then both counts stay at their inspector
		// values.
		Invoke ("PostStart", 9);
	}


	void DeactivatePrimary()
	{
		GameControlsUI.Instance.ShootPrimaryBtn.SetActive (false);		
		GameControlsUI.Instance.LoaderPrimary.SetActive (false);		

	}
	
	void DeactivateSecondary()
	{
		GameControlsUI.Instance.ShootSecondaryBtn.SetActive (false);		

		GameControlsUI.Instance.LoaderSecondary.SetActive (false);		
	}

	void PostStart()
	{
		EachCarProperty ep = GetComponent<EachCarProperty> ();
		maxPrimaryAmmo = ep.maxPrimaryAmmo;
		maxSecondaryAmmo = ep.maxSecondaryAmmo;
		maxPrimaryAmmoInverse = 1f/maxPrimaryAmmo;
		maxSecondaryAmmoInverse = 1f/maxSecondaryAmmo;
		secondaryAmmoFactor = 1;
		primaryAmmoFactor = 1;
		
		primaryAmmo = maxPrimaryAmmo;
		secondaryAmmo = maxSecondaryAmmo;

		FindAndAllocateAmountTransform ();

		AssignAllInGameStart.Instance.ShowMessage ("<color=red>Weapons Ready!!</color>\nBattle Starts!!");
		Invoke ("HideMessageBox", 3);
	}

	void HideMessageBox()
	{
		AssignAllInGameStart.Instance.HideMessageText ();
	}
	void Update () {
		if(secondaryWepnExist)
		SecondaryAmountParent.localScale = Vector3.Lerp (SecondaryAmountParent.localScale, new Vector3 (secondaryAmmoFactor, 1, 1), Time.deltaTime);
		
		if(primaryWepnExist)
		PrimaryAmountParent.localScale = Vector3.Lerp (PrimaryAmountParent.localScale, new Vector3 (primaryAmmoFactor, 1, 1), Time.deltaTime);
		
		
	}
}
