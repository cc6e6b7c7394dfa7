using UnityEngine;

/// <summary>
/// The on-screen buttons of a match. Their screen rectangles are the touch zones that
/// CarControllerv2 reads.
/// </summary>
public class GameControlsUI : MonoBehaviour
{
	public static GameControlsUI Instance;
	public static Rect ShootPrimaryRect, ShootSecondaryRect, ResetRect, BrakeRect, PauseRect;

	public Camera uiCamera;
	public GameObject ShootPrimaryBtn;
	public GameObject LoaderPrimary;
	public GameObject ShootSecondaryBtn;
	public GameObject LoaderSecondary;
	public Transform ResetBtn;
	public Transform BrakeBtn;
	public Transform PauseBtn;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		ShootPrimaryRect = WeaponsScreen.DecodeRect(ShootPrimaryBtn.transform, uiCamera);
		ShootSecondaryRect = WeaponsScreen.DecodeRect(ShootSecondaryBtn.transform, uiCamera);
		ResetRect = WeaponsScreen.DecodeRect(ResetBtn, uiCamera);
		BrakeRect = WeaponsScreen.DecodeRect(BrakeBtn, uiCamera);
		PauseRect = WeaponsScreen.DecodeRect(PauseBtn, uiCamera);
	}
}
