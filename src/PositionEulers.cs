using UnityEngine;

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
	/// parsed using the current culture.
	/// </summary>
	public string ToStringFormat()
	{
		return Position.x+","+Position.y+","+Position.z+
			"$"+Eulers.x+","+Eulers.y+","+Eulers.z +"$" + Speed;
	}

	public static PositionEulers ObjectFromString(string data)
	{
		string[] splitStgs = data.Split ('$');
		return new PositionEulers (stringToVector (splitStgs [0]), 
		                           stringToVector (splitStgs [1]),float.Parse(splitStgs[2]));
	}

	static Vector3 stringToVector(string v)
	{
		string[] splitStgs  = v.Split (',');

		return new Vector3 (float.Parse (splitStgs [0]), float.Parse (splitStgs [1]), float.Parse (splitStgs [2]));
		
	}
}
