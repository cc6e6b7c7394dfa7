/*
 * Describes one racer's car: player name, car index, an ID, five stat levels and the mounted
 * weapons. Constructors build it for a boss, for a random AI, for an AI with a given ID, for the
 * local player from saved prefs, or from a received string. ToStringFormat writes nine
 * newline-separated fields, and the string constructor reads them back in the same order.
 */
using UnityEngine;

public struct Cardata{

	public string playerName;
	public int CarIndex;
	public string ID;
	public int Engine;  //between 0 to 5;
	public int Handling;
	
	public int Armor;
	
	public int PrimaryAmmo;
	
	public int SecondaryAmmo;

	public WeaponData[] weaponData;

	public Cardata (int carIndex,int _Armor)
	{
		playerName = AIPlayerNames.getRandomAIName;
		// The ID joins three numbers from the int Random.Range, each 10000..99998, for example
		// Car_12345_67890_24680.
		ID = "Car_" + Random.Range (10000, 99999) + "_" + Random.Range (10000, 99999) + "_" + Random.Range (10000, 99999);
		CarIndex = carIndex;
		Engine = 3;
		Handling = 4;
		Armor = _Armor;
		PrimaryAmmo = 4;
		SecondaryAmmo = 4;
		weaponData = WeaponsScreen.GetRandomWeaponsForCarIndexForBoss (carIndex);
	}

	public Cardata (int carIndex)
	{
		playerName = AIPlayerNames.getRandomAIName;
		ID = "Car_" + Random.Range (10000, 99999) + "_" + Random.Range (10000, 99999) + "_" + Random.Range (10000, 99999);
		CarIndex = carIndex;
		// Random.Range(0, 100) gives 0..99, so each random stat ends up in 0..4.
		Engine = Random.Range (0, 100) % 5;
		Handling = Random.Range (0, 100) % 5;
		Armor = Random.Range (0, 100) % 5;
		PrimaryAmmo = Random.Range (0, 100) % 5;
		SecondaryAmmo = Random.Range (0, 100) % 5;
		weaponData = WeaponsScreen.GetRandomWeaponsForCarIndex (carIndex);
	}




	/// <summary>
	/// This uses the same random stats and weapons as the one-argument constructor but keeps the
	/// given ID.
	/// </summary>
	public Cardata (int carIndex, string id,int imNPC)
	{
		playerName = AIPlayerNames.getRandomAIName;
		ID = id;
		CarIndex = carIndex;
		Engine = Random.Range (0, 100) % 5;
		Handling = Random.Range (0, 100) % 5;
		Armor = Random.Range (0, 100) % 5;
		PrimaryAmmo = Random.Range (0, 100) % 5;
		SecondaryAmmo = Random.Range (0, 100) % 5;
		weaponData = WeaponsScreen.GetRandomWeaponsForCarIndex (carIndex);
		
		
	}
	public Cardata (int carIndex, string id)//Own Self;
	{
		playerName = MultiplayerLogic.playerName;

		CarIndex = carIndex;
		ID = id;

		

		// Saved keys are 1-based: CarIndex 0 reads AICar_1_EachProperty1_Engine and so on, and its
		// weapons come from the AICar_1 entry.
		string keyIndex = "AICar_" + (CarIndex + 1);

		
		EncryptedPlayerPrefs.Prefs.GetInt(keyIndex + "_EachProperty1_Engine", out Engine);
		EncryptedPlayerPrefs.Prefs.GetInt(keyIndex + "_EachProperty2_Handling", out Handling);
		EncryptedPlayerPrefs.Prefs.GetInt(keyIndex + "_EachProperty3_Armor", out Armor);
		EncryptedPlayerPrefs.Prefs.GetInt(keyIndex + "_EachProperty4_PrimaryAmmo", out PrimaryAmmo);
		EncryptedPlayerPrefs.Prefs.GetInt(keyIndex + "_EachProperty5_SecondaryAmmo", out SecondaryAmmo);

		weaponData = WeaponsScreen.GetWeaponsDataOfCarName("AICar_"+(CarIndex +1));
	}

	public Cardata (string data)
	{
		
		// Fields are read by position; int.Parse throws on a malformed number, and fewer than nine
		// lines throw IndexOutOfRangeException.
		string[] elements = data.Split ('\n');
		playerName = elements [0];
		CarIndex = int.Parse (elements [1]);
		ID = elements [2];
		Engine = int.Parse (elements [3]);
		Handling = int.Parse (elements [4]);
		Armor = int.Parse (elements [5]);
		PrimaryAmmo = int.Parse (elements [6]);
		SecondaryAmmo = int.Parse (elements [7]);
		weaponData = StringToWeaponArray (elements [8]);
		
	}
	
	
	string WeaponArrayToString()
	{
		string _retStr = string.Empty;
		// Each weapon is followed by ^, so two weapons give w1^w2^; null weapons give an empty
		// string.
		if (weaponData != null) {

						foreach (WeaponData wd in weaponData) {
								_retStr += wd.ObjectToString () + "^";
						}
				}
		return _retStr;
	}
	
	static WeaponData[] StringToWeaponArray(string _data)
	{

		// Strings under three characters, including the empty one written when there are no
		// weapons, give null rather than an empty array.
		if (_data.Length < 3)
						return null;

				Debug.Log ("From MPLogic Cardata : " + _data);
		string[] splittedStrings = _data.Split ('^');
		
		System.Collections.Generic.List<WeaponData> wlist = new System.Collections.Generic.List<WeaponData>();
		for (int i = 0; i < splittedStrings.Length - 1; i++) { //Last element is Extra because ends with ^;
			wlist.Add(WeaponData.StringToObject(splittedStrings[i]));
		}
		
		WeaponData[] retArray = wlist.ToArray ();
		wlist.Clear ();
		wlist = null;
		return retArray;
	}
		
		
	
	public string ToStringFormat()
	{
		// The field order here must match the indices used by the string constructor.
		return playerName +"\n"+ CarIndex +"\n"+ ID+"\n"+Engine +"\n"+ Handling +"\n"+ Armor +"\n"+ PrimaryAmmo +"\n"+ SecondaryAmmo +
			"\n"+WeaponArrayToString()
			;
	}
}
