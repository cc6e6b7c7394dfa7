using UnityEngine;

/// <summary>
/// One of CarUprade's Buy buttons: raises one property level of the current garage car, spending
/// coins, and stores it under the key that Cardata reads.
/// </summary>
public class UpgradeBuyer : MonoBehaviour
{
	/// <summary>
	/// "_EachProperty1_Engine", "_EachProperty2_Handling", "_EachProperty3_Armor",
	/// "_EachProperty4_PrimaryAmmo" or "_EachProperty5_SecondaryAmmo".
	/// </summary>
	public string propertyKey;
	public int cost = 500;
	/// <summary>
	/// Levels run from 0 to 5, as Cardata's fields say.
	/// </summary>
	public int maxLevel = 5;
	public TextMesh levelText;

	string Key
	{
		get { return "AICar_" + (CarSelectionScreen.IndexOfCar + 1) + propertyKey; }
	}

	int Level
	{
		get
		{
			int level;
			EncryptedPlayerPrefs.Prefs.GetInt(Key, out level);
			return level;
		}
	}

	void OnEnable()
	{
		SetText();
	}

	void Buy()
	{
		int level = Level;
		if (level >= maxLevel)
			return;
		if (CoinsManager.Coins - cost < 0)
		{
			MyDialogBox.Instance.ShowSingle("Alert !!", "Sorry!!\nYou don't have enough <color=orange>coins</color>.", "Ok", this, string.Empty);
			return;
		}
		CoinsManager.Coins -= cost;
		CoinsManager.SaveCoins();
		CoinsManager.Instance.SetText();
		EncryptedPlayerPrefs.Prefs.SetInt(Key, level + 1);
		EncryptedPlayerPrefs.Prefs.Save();
		SetText();
	}

	void SetText()
	{
		levelText.text = "Level " + Level + "|" + maxLevel;
	}
}
