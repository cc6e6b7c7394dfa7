/*
 * Pause overlay that freezes game time through TimeExtended.timeScale[0] and hides the in-game
 * controls. It toggles sound and asks for confirmation before going home to JunkYard or
 * restarting. Start registers it as Instance, hides the restart button in multiplayer and
 * deactivates the overlay.
 */
using UnityEngine;
public class PauseScreen : UIScreen {
	public Camera uiCamera;
	public GameObject UIControls;
	public static PauseScreen Instance;	
	
	public GameObject ReplayBtn;
	public TextMesh SoundOnOffText;
	
	void Start () {
		// GameObject.Find returns only active objects, so RestartGrp must be active when Start
		// runs.
		ReplayBtn = GameObject.Find("RestartGrp");
		if(MultiplayerLogic.isMultiplayer)
			ReplayBtn.SetActive(false);
		ButtonClickAnimation.uiCamera = uiCamera;
		Instance = this;
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		ButtonClickAnimation.ProcessInput(this);
	}
	
	public void Show () {
		// Resume sets this back to 1, so Show and Resume work as a pair.
		TimeExtended.timeScale[0] = 0.0f;
		this.gameObject.SetActive(true);
		UIControls.SetActive(false);
		SoundOnOffText.text = "Sound "+(Constants.isSoundOn? "On" : "Off");
	}
	
	public void Resume () {
		TimeExtended.timeScale[0] = 1.0f;
		this.gameObject.SetActive(false);
		UIControls.SetActive(true);
	}
	
	void Action_Resume () {
		Resume();
	}
	
	void Action_SoundOnOff () {
		Constants.isSoundOn = !Constants.isSoundOn;
		// AudioListener.volume mutes or restores all audio at once, and the label is refreshed to
		// match.
		AudioListener.volume = Constants.isSoundOn? 1 : 0;
		SoundOnOffText.text = "Sound "+(Constants.isSoundOn? "On" : "Off");
	}
	
	void Action_Home () {
		MyDialogBox.Instance.Show("Alert !!","Are you sure you want to abort\n current match","Yes", "Cancel", this, "Actual_Home");
	}
	void Actual_Home()
	{
		LoadingScreen.LoadLevel("JunkYard");	
	}
	
	void Action_Restart () {
		MyDialogBox.Instance.Show("Alert !!","Are you sure you want to abort\n current match","Yes", "Cancel", this, "Actual_Restart");
	}
	void Actual_Restart()
	{
		LoadingScreen.LoadLevel(Application.loadedLevelName);
	}
	
	void Action_DialogBox_CANCEL() {
		MyDialogBox.Instance.CancelClicked();
	}
	
	void Action_DialogBox_OK() {
		MyDialogBox.Instance.OkayClicked();
	}
}
