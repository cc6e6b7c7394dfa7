using UnityEngine;

/// <summary>
/// The on-screen buttons of a match. Their screen rectangles are the touch zones that
/// CarControllerv2 reads; the rear-view zone is read here.
/// </summary>
public class GameControlsUI : MonoBehaviour
{
	public static GameControlsUI Instance;
	public static Rect ShootPrimaryRect, ShootSecondaryRect, ResetRect, BrakeRect, PauseRect, RearViewRect;

	public Camera uiCamera;
	public GameObject ShootPrimaryBtn;
	public GameObject LoaderPrimary;
	public GameObject ShootSecondaryBtn;
	public GameObject LoaderSecondary;
	public Transform ResetBtn;
	public Transform BrakeBtn;
	public Transform PauseBtn;
	public Transform RearViewBtn;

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
		RearViewRect = WeaponsScreen.DecodeRect(RearViewBtn, uiCamera);
	}

	void Update()
	{
		// The rear view shows while a touch holds its zone, and the front view once it is released.
		foreach (Touch touch in AIS.InputX.touches)
		{
			if (touch.phase != TouchPhase.Ended && RearViewRect.Contains(touch.position))
			{
				MainCameraShaker.Instance.RearView();
				return;
			}
		}
		MainCameraShaker.Instance.FrontView();
	}
}
