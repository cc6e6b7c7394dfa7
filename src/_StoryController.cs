/*
 * Runs an intro cutscene on timers. Scripts start disabled, the camera speeds up at 3.7 s and car
 * audio plays at 4 s. At 7.7 s scripts return with doubled time scale.
 */
using UnityEngine;

public class _StoryController : MonoBehaviour {
	
	public MonoBehaviour[] scriptsToEnable;
	public CutScene cutScene;
	public SmoothLookAt smtLookAt;
	public CameraZoom cameraZoom;
	public AudioSource carAudio;
	void PlayCarAudio(){
		carAudio.Play();
	}
	void Start(){
		EnableScripts(false);
		Invoke("PlayCarAudio" , 4);
		Invoke("IncreaseSpeed" , 3.7f);
		Invoke("ForceEnableScripts" , 7.7f);
	}
	
	void EnableCutScene(){
		cutScene.enabled=true;
	}
	
	void IncreaseSpeed(){
		cutScene.speedOfCameraLerp = 3;
	}
	
	void IncreaseSpeed2(){
		cutScene.speedOfCameraLerp = 21;
	}
	
	
	void Update () {
		// Once the cutscene turns itself off, this hands over to look-at and zoom, schedules
		// JunkYard, and disables itself so it fires once.
		if(!cutScene.enabled) {
			smtLookAt.enabled=true;
			Invoke("LoadJunkyard", 10f);
			cameraZoom.LerpTo(40f);
			
			this.enabled=false;
		}
	}
	
	void LoadJunkyard(){
		LoadingScreen.LoadLevel("JunkYard");
	}
	
	void ForceEnableScripts(){
		EnableScripts(true);
		Time.timeScale = 2;
		IncreaseSpeed2();
	}
	public void EnableScripts(bool enable){
	
		foreach(var a in scriptsToEnable)
			a.enabled= enable;
	}
}
