using UnityEngine;

/// <summary>
/// The weapons of a network car; its shots happen on its own device.
/// </summary>
public class MainPlayerShooterMM : MonoBehaviour
{
	public WeaponController[] primaryWeapons;
	public WeaponController[] secondaryWeapons;
}
