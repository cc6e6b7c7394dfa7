using UnityEngine;

/// <summary>
/// The player's coins, kept in the prefs and read at start, and the coins of the current match.
/// </summary>
public class CoinsManager : MonoBehaviour
{
	public static int Coins;
	public static int NumberOfCoinsCollected;
	public static int NumberOfCoinsEarned;
	public static CoinsManager Instance;

	public TextMesh coinsText;

	void Awake()
	{
		Instance = this;
		EncryptedPlayerPrefs.Prefs.GetInt("Coins", out Coins);
		SetText();
	}

	public static void SaveCoins()
	{
		EncryptedPlayerPrefs.Prefs.SetInt("Coins", Coins);
		EncryptedPlayerPrefs.Prefs.Save();
	}

	public void SetText()
	{
		coinsText.text = Coins.ToString();
	}
}
