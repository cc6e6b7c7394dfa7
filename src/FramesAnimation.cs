/*
 * Swaps the renderer's shared material texture on a timer that reschedules itself.
 */
using UnityEngine;

public class FramesAnimation : MonoBehaviour {
	
	public Texture2D[] tex;
	Material currentMAt;
	int IndexOfTexture =0;
	public float delay = 0.05f;
	void Start () {
		currentMAt = GetComponent<Renderer>().sharedMaterial;
		Invoke("ChangeTexture", delay);
	}
	void ChangeTexture(){
		IndexOfTexture++;
		// Wraps after index 8, so only tex[0..8] are shown.
		if(IndexOfTexture >= 9)
			IndexOfTexture =0;
		currentMAt.mainTexture = tex[IndexOfTexture];
		Invoke("ChangeTexture", delay);
	}
	
}
