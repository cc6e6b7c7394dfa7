/*
 * Describes a mounted weapon by name and local position, and converts it to and from the text
 * name}x,y,z that Cardata nests in its weapon list.
 */
using UnityEngine;
using System.Globalization;

public struct WeaponData
{
	
	public string weaponName;
	public Vector3 weaponLocalPosition;
	
	public WeaponData(string _weaponName, Vector3 _weaponLocalPosition)
	{
		weaponName = _weaponName;
		weaponLocalPosition  =_weaponLocalPosition;
	}
	
	public string ObjectToString()
	{
		string _retStr = weaponName+"}"+
			weaponLocalPosition.x.ToString(CultureInfo.InvariantCulture)+","+weaponLocalPosition.y.ToString(CultureInfo.InvariantCulture)+","+weaponLocalPosition.z.ToString(CultureInfo.InvariantCulture);
		return _retStr;
	}
	
	public static WeaponData StringToObject(string data)
	{
		// The name must not contain }, nor ^ or a newline when nested in Cardata. For example,
		// Gun}0.5,1,-2 gives the name Gun at (0.5, 1, -2).
		string[] splitStgs = data.Split ('}');
		WeaponData returnData;
		returnData = new WeaponData();
		returnData.weaponName=splitStgs[0];
		
		string[] posXYZ = splitStgs [1].Split (',');
		returnData.weaponLocalPosition = new Vector3 (float.Parse (posXYZ [0], CultureInfo.InvariantCulture), 
		                                              float.Parse (posXYZ [1], CultureInfo.InvariantCulture),float.Parse (posXYZ [2], CultureInfo.InvariantCulture));
		return returnData;
		
	}
}
