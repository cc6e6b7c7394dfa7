using UnityEngine;

/// <summary>
/// Ids for the match: a long id of this device, and a number made from any id that is the same on
/// every peer, so the highest one picks the host.
/// </summary>
public class MultiplayerRapidTool : MonoBehaviour
{
	public static MultiplayerRapidTool Instance;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Made once on this device and kept in the prefs.
	/// </summary>
	public string GetBigIdForDevice
	{
		get
		{
			if (!PlayerPrefs.HasKey("DeviceBigId"))
			{
				PlayerPrefs.SetString("DeviceBigId", "" + Random.Range(100000, 999999) + Random.Range(100000, 999999) + Random.Range(100000, 999999));
				PlayerPrefs.Save();
			}
			return PlayerPrefs.GetString("DeviceBigId");
		}
	}

	public long GetNumberEquivalent(string id)
	{
		long number = 0;
		foreach (char c in id)
		{
			number = unchecked(number * 31 + c);
		}
		return number;
	}
}
