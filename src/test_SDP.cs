/*
 * Fills a packet's Temp field with four vectors at start, then reads them back and unboxes each to
 * Vector3.
 */
using UnityEngine;

public class test_SDP : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		SerializeDataPacket dp = new SerializeDataPacket("GameData");
		dp.AddDataToField("Temp", Vector3.up);
		dp.AddDataToField("Temp", Vector3.down);
		dp.AddDataToField("Temp", Vector3.left);
		dp.AddDataToField("Temp", new Vector3(0.5555555f,5.77777f,4234.5347f));

		// Values come back in the order they were added.
		foreach(object d in dp.GetDataOfField("Temp"))
		{
			Vector3 J = (Vector3)d;
		}
	}

	void Update () 
	{

	}
}
