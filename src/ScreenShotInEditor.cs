/*
 * Saves screenshots as PNG files stamped with DateTime binary values, on the Home key during play
 * or once when takeScreenShot is set in the editor. An object without the EditorOnly tag disables
 * this component, and only the first tagged instance persists across scenes.
 */
using UnityEngine;
using System;

public class ScreenShotInEditor : MonoBehaviour 
{
	public static ScreenShotInEditor Instance;
	public bool takeScreenShot;

	void Start()
	{
		name = "ScreenShotInEditor";
		if(tag != "EditorOnly"){
			Debug.LogError("The Tag of ScreenShotInEditor Must Be 'EditorOnly'..");
			enabled = false;
			return;
		}

		if(!Instance){
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}else{
			if(Instance!=this)DestroyImmediate(this.gameObject);
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if(AIS.InputX.GetKeyDown(KeyCode.Home))Application.CaptureScreenshot("Tennis_" + DateTime.Now.ToBinary() + "_.png");
	}

	void OnDrawGizmos()
	{
		if(takeScreenShot)
		{
			takeScreenShot = false;
			Application.CaptureScreenshot("Relection_" + DateTime.Now.ToBinary() + "_.png");
		}
	}
}
