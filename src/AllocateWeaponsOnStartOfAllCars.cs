using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bought weapon units that are not mounted, kept in the prefs by weapon name.
/// </summary>
public class ExtraWeapons
{
	string Key(string weaponName)
	{
		return "ExtraWeapons_" + weaponName;
	}

	public int GetNumberOfExtra(string weaponName)
	{
		int number;
		EncryptedPlayerPrefs.Prefs.GetInt(Key(weaponName), out number);
		return number;
	}

	public void AddWeapon(string weaponName)
	{
		EncryptedPlayerPrefs.Prefs.SetInt(Key(weaponName), GetNumberOfExtra(weaponName) + 1);
		EncryptedPlayerPrefs.Prefs.Save();
	}

	/// <summary>
	/// Takes one unit out; false when none is left.
	/// </summary>
	public bool RemoveWeapon(string weaponName)
	{
		int number = GetNumberOfExtra(weaponName);
		if (number <= 0)
			return false;
		EncryptedPlayerPrefs.Prefs.SetInt(Key(weaponName), number - 1);
		EncryptedPlayerPrefs.Prefs.Save();
		return true;
	}
}

/// <summary>
/// In the garage: mounts every garage car's saved loadout at start, and knows each weapon's bounds
/// and the weapon mounted at a point of the current car.
/// </summary>
public class AllocateWeaponsOnStartOfAllCars : MonoBehaviour
{
	public static ExtraWeapons extraWeapons = new ExtraWeapons();
	public static Dictionary<string, Bounds> boundOfAllWeapons = new Dictionary<string, Bounds>();

	public GameObject[] allCars;

	void Start()
	{
		boundOfAllWeapons.Clear();
		foreach (string weaponName in AllWeaponsName.listOfPrimaryWeaponsName)
			AddBounds(weaponName);
		foreach (string weaponName in AllWeaponsName.listOfSecondaryWeaponsName)
			AddBounds(weaponName);

		// After MultiplayerLogic has saved the default car's weapons on a first run (0.5 s).
		Invoke("AllocateAll", 1.0f);
	}

	void AddBounds(string weaponName)
	{
		boundOfAllWeapons[weaponName] = GameObject.Find("-All_Guns/" + weaponName).GetComponent<WeaponController>().GetFinalBounds();
	}

	void AllocateAll()
	{
		foreach (GameObject car in allCars)
			WeaponsScreen.GetAndAllocateMyWeapons(car.transform);
	}

	public static GameObject GetWeaponAt(Vector3 position)
	{
		Transform car = CarSelectionSwipe.Instance.CurrentCar;
		for (int i = 0; i < car.childCount; i++)
		{
			Transform child = car.GetChild(i);
			if (child.GetComponent<WeaponController>() && Vector3.Distance(child.position, position) < 0.01f)
				return child.gameObject;
		}
		return null;
	}
}
