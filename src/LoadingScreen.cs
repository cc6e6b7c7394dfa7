using UnityEngine;

/// <summary>
/// Every level change goes through the "LoadingScreen" level, where LoadingScreenMapView shows the
/// chosen map, and from there to the target level.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	static string levelToLoad;

	public static void LoadLevel(string levelName)
	{
		levelToLoad = levelName;
		Application.LoadLevel("LoadingScreen");
	}

	void Start()
	{
		Application.LoadLevel(levelToLoad);
	}
}
