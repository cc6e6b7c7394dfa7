/*
 * Map picker that loads one of three game scenes by name and records the chosen map's 1-based
 * number in static mapIndex, which stays 0 until a map is picked.
 */
using UnityEngine;

public class MapSelectionScreen : UIScreen {
	
	public static int mapIndex = 0;
	// Update is called once per frame
	void Update () {
		ButtonClickAnimation.ProcessInput(this);
	}
	void Action_GoBack()
	{
		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.SinglePlayer);
	}
	
	void Action_map1()
	{
		LoadingScreen.LoadLevel("MainGameScene");
		mapIndex =1;
	}
	
	void Action_map2()
	{
		LoadingScreen.LoadLevel("MainGameScene2");
		mapIndex =2;
	}
	void Action_map3()
	{
		LoadingScreen.LoadLevel("MainGameScene3");
		mapIndex =3;
	}
}
