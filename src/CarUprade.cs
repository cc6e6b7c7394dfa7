/*
 * Upgrade screen that passes each purchase button on to a method named "Buy" on a separately
 * assigned component, and puts the car and camera back in fixed poses when returning to car
 * selection.
 */
using UnityEngine;

public class CarUprade : UIScreen
{
	
	public MonoBehaviour Buy_Engine;
	public MonoBehaviour Buy_Handling;
	public MonoBehaviour Buy_Armor;
	
	public MonoBehaviour PrimaryAmmo;
	public MonoBehaviour SecondaryAmmo;

	void Start ()
	{
		
	}
	
	void Update ()
	{
		ButtonClickAnimation.ProcessInput(this);
	}
	
	void Action_GoBack ()
	{	
		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.CarSelection);
		
		ScreenManager.Instance.carSelectionSwipe.CurrentCar.position = new Vector3(-8.683902f,0.9327521f,22.8024f);
		
		ScreenManager.Instance.carSelectionSwipe.CurrentCar.eulerAngles = new Vector3(0,180,0);
		
		Camera.main.transform.localPosition = new Vector3(-4.461765f,2.552862f,-13.88415f);
		Camera.main.transform.localEulerAngles = new Vector3(15.50757f,23.20477f,0);
	}
	
	void Action_Buy_Engine ()
	{
		// Invoke finds the method by its name with zero delay, so a missing or misspelt "Buy" on
		// the target shows up only at runtime, not when compiling.
		Buy_Engine.Invoke("Buy",0);
	}
	
	void Action_Buy_Handling ()
	{
		Buy_Handling.Invoke("Buy",0);
	}
	
	void Action_Buy_Armor ()
	{
		Buy_Armor.Invoke("Buy",0);	
	}
	
	void Action_Buy_PrimaryAmmo ()
	{
		PrimaryAmmo.Invoke("Buy",0);
	}
	
	void Action_Buy_SecondaryAmmo ()
	{
		SecondaryAmmo.Invoke("Buy",0);
	}
}
