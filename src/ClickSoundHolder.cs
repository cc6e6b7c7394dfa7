/*
 * Keeps one persistent holder of the button click clip: the first instance to start survives scene
 * loads and later copies destroy themselves, while PlaySound plays the clip at the world origin.
 */
using UnityEngine;

public class ClickSoundHolder : MonoBehaviour 
{
	public AudioClip btnClickSound;
	public static ClickSoundHolder Instance;

	void Start()
	{
		if(!Instance){
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
			DontDestroyOnLoad(btnClickSound);
		}else {
			if(Instance != this)Destroy(this.gameObject);
		}
	}
	
	public void PlaySound()
	{
		AudioSource.PlayClipAtPoint(btnClickSound, Vector3.zero);
	}

	void OnDrawGizmos()
	{
		// Forces this object's name on each gizmo pass.
		if(name!="ClickSoundHolder")name = "ClickSoundHolder";
	}
}
