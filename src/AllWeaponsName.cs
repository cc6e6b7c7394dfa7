/*
 * Holds static name lists for primary and secondary weapons, plus a struct pairing an identifier
 * with a checksum.
 */
using UnityEngine;

public class AllWeaponsName {
	public static string[] listOfPrimaryWeaponsName = { "HeavyShooter" , "MachineGun" , "BigShotGun" , "MiniMachineGun" , "ShotGun" ,"Turret"};

	public static string[] listOfSecondaryWeaponsName = { "BigMissileLauncher" , "Missile" , "HandGrenade"} ;

}
/// <summary>
/// A plain value pair whose constructor sets both fields.
/// </summary>
public struct ID_CheckSum
{
	public int CheckSum;
	public string Id;

	public ID_CheckSum(string id, int chksum)
	{
		Id = id;
		CheckSum = chksum;
	}
}
