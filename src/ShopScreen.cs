using UnityEngine;

/// <summary>
/// Purchases through the store: multiplayer is unlocked only when the store answers paid.
/// </summary>
public class ShopScreen : MonoBehaviour
{
	public static ShopScreen Instance;
	public static InAppBilling inApp = new InAppBilling();

	void Awake()
	{
		Instance = this;
	}

	void Action_unlockmultiplayer()
	{
		print("Multiplayer paid :: " + inApp.BuyMultiplayer());
	}
}
