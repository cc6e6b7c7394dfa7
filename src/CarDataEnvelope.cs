/*
 * Packs a list of Cardata records into one string and splits such a string back into records. Each
 * record's ToStringFormat text is followed by the character 127.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarDataEnvelope
{
	public List<Cardata> _cardatas = new List<Cardata>();

	public string ToStringFormat()
	{
		string _retString = string.Empty;

		char demarcator = (char)127;

		foreach(Cardata c in _cardatas)
		{
			_retString+=c.ToStringFormat() +(demarcator);
		}

		return _retString;


	}


	public static CarDataEnvelope StringToObject(string data)
	{
		char demarcator = (char)127;

		string[] splitStrgs = data.Split (demarcator);

		List<Cardata> cardtt = new List<Cardata>();
		// Every record ends with the separator, so Split yields one trailing empty piece. For
		// example, two records A and B give the pieces A, B and an empty piece, and only A and B
		// are parsed.
		for (int i = 0; i < splitStrgs.Length-1; i++) //One Element is Extra.;
						{
								cardtt.Add (new Cardata (splitStrgs [i]));
						}

		CarDataEnvelope retdata = new CarDataEnvelope ();

		retdata._cardatas.AddRange(cardtt.ToArray ());

		cardtt.Clear ();

		return retdata;
	}
}
