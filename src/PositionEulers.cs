/*
 * Holds a car's position, Euler angles and speed, and turns them into a string and back. The
 * string puts $ between the three parts and commas inside each vector.
 */
using UnityEngine;
using System.Globalization;

public struct PositionEulers
{
	public Vector3 Position;
	public Vector3 Eulers;

	public float Speed;

	public PositionEulers(Vector3 pos, Vector3 eulers,float speed)
	{
		Position = pos;

		Eulers = eulers;
		Speed = speed;
	}


	/// <summary>
	/// Format is x,y,z$ex,ey,ez$speed, read back by ObjectFromString; the floats are written and
	/// parsed with a point, whatever the device's culture.
	/// </summary>
	public string ToStringFormat()
	{
		return Position.x.ToString(CultureInfo.InvariantCulture)+","+Position.y.ToString(CultureInfo.InvariantCulture)+","+Position.z.ToString(CultureInfo.InvariantCulture)+
			"$"+Eulers.x.ToString(CultureInfo.InvariantCulture)+","+Eulers.y.ToString(CultureInfo.InvariantCulture)+","+Eulers.z.ToString(CultureInfo.InvariantCulture) +"$" + Speed.ToString(CultureInfo.InvariantCulture);
	}

	public static PositionEulers ObjectFromString(string data)
	{
		// The input needs the three $-separated parts that ToStringFormat writes. For example,
		// 1,2,3$0,90,0$12.5 gives position (1,2,3), angles (0,90,0) and speed 12.5. Missing parts
		// throw IndexOutOfRangeException.
		string[] splitStgs = data.Split ('$');
		return new PositionEulers (stringToVector (splitStgs [0]), 
		                           stringToVector (splitStgs [1]),float.Parse(splitStgs[2], CultureInfo.InvariantCulture));
	}

	static Vector3 stringToVector(string v)
	{
		string[] splitStgs  = v.Split (',');

		// Each vector needs three comma-separated floats in invariant format, which is why a comma
		// cannot also be the decimal mark.
		return new Vector3 (float.Parse (splitStgs [0], CultureInfo.InvariantCulture), float.Parse (splitStgs [1], CultureInfo.InvariantCulture), float.Parse (splitStgs [2], CultureInfo.InvariantCulture));
		
	}
}
