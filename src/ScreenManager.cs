/*
 * Switches among UI screens by activating exactly one element of screens, chosen by ScreenType,
 * and remembers which screen to return to from the garage.
 */
using UnityEngine;

/// <summary>
/// Handles the core Screen-Manipulation methods
/// through a public enum ScreenType and static Instance
/// </summary>
public class ScreenManager : MonoBehaviour 
{
	public UIScreen[] screens;
	
	[HideInInspector]
	public ScreenType currentScreenType;
	
	public enum ScreenType
	{
		GameMode=0,
		SinglePlayer=1,
		CarSelection=2,
		Upgrade=3,
		Weapons=4,
		MultiplayerClient=5,
		MapSelectionScreen=6,
	}
	
	
	public CarSelectionSwipe carSelectionSwipe;
	public static ScreenManager Instance;
	public Camera JunkYardCamera; public GameObject UICommons;

	[HideInInspector]
	public ScreenType previousScreenType;

	// Use this for initialization
	void Start () 
	{
		// Instance is assigned in Start, so it is unset before Start runs.
		Instance = this;
		SetScreen(ScreenType.SinglePlayer);		
	}
	
	public void SetScreen(ScreenType scrType)
	{
		currentScreenType = scrType;
		
		int index = (int)scrType;
		// Array position must match the enum value, and an index past the array's end leaves every
		// screen inactive.
		for(int i = 0 ; i < screens.Length ; i++)
		{
			screens[i].gameObject.SetActive(i == index);
		}
	}
	
	public void LoadGarage()
	{
		UICommons.SetActive(false);
		JunkYardCamera.enabled = true;
		
		// Saved so GoBackFromGarage can restore whichever screen opened the garage.
		previousScreenType = currentScreenType;
		SetScreen(ScreenType.CarSelection);
	}
	
	public void GoBackFromGarage()
	{
		UICommons.SetActive(true);
		JunkYardCamera.enabled = false;
		
		SetScreen(previousScreenType);
	}
}
