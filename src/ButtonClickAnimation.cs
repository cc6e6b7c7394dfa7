using UnityEngine;

/// <summary>
/// On every tappable button. A tap (press and release on the same button, seen by the UI camera)
/// runs Action_&lt;button name&gt; on the screen that processes the input, shows the press and plays
/// the click sound.
/// </summary>
public class ButtonClickAnimation : MonoBehaviour
{
	static Camera _uiCamera;
	/// <summary>
	/// Set by PauseScreen in a match; elsewhere the camera named "_UICamera" is found when first
	/// needed.
	/// </summary>
	public static Camera uiCamera
	{
		get
		{
			if (!_uiCamera)
			{
				GameObject cameraObject = GameObject.Find("_UICamera");
				if (cameraObject)
					_uiCamera = cameraObject.GetComponent<Camera>();
			}
			return _uiCamera;
		}
		set { _uiCamera = value; }
	}

	public Color specialColor = Color.red;
	public Color normalColor = Color.white;

	static ButtonClickAnimation pressedButton;
	static ButtonClickAnimation releasedButton;
	// Several screens can process the same frame's input (a dialog over a screen), so a press or
	// release is taken once per frame and read by each of them.
	static int pressFrame = -1;
	static int releaseFrame = -1;
	Vector3 idealScale;

	public static void ProcessInput(MonoBehaviour screen)
	{
		if (AIS.InputX.GetMouseButtonDown(0) && pressFrame != Time.frameCount)
		{
			pressFrame = Time.frameCount;
			pressedButton = ButtonUnderPointer();
			if (pressedButton)
			{
				pressedButton.idealScale = pressedButton.transform.localScale;
				pressedButton.transform.localScale = pressedButton.idealScale * 0.9f;
				if (Constants.isSoundOn)
					ClickSoundHolder.Instance.PlaySound();
			}
		}

		if (AIS.InputX.GetMouseButtonUp(0))
		{
			if (releaseFrame != Time.frameCount)
			{
				releaseFrame = Time.frameCount;
				releasedButton = pressedButton;
				pressedButton = null;
				if (releasedButton)
					releasedButton.transform.localScale = releasedButton.idealScale;
			}
			if (releasedButton && ButtonUnderPointer() == releasedButton)
				screen.SendMessage("Action_" + releasedButton.name, SendMessageOptions.DontRequireReceiver);
		}
	}

	static ButtonClickAnimation ButtonUnderPointer()
	{
		Camera cam = uiCamera;
		RaycastHit hit;
		if (cam && Physics.Raycast(cam.ScreenPointToRay(AIS.InputX.mousePosition), out hit, 1000f, cam.cullingMask))
			return hit.collider.GetComponent<ButtonClickAnimation>();
		return null;
	}

	void SpecialColor()
	{
		GetComponent<Renderer>().material.color = specialColor;
	}

	void NormalColor()
	{
		GetComponent<Renderer>().material.color = normalColor;
	}
}
