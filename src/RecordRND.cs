/*
 * Adds a camera under a reference camera, copies its settings and renders it by hand into a
 * texture a tenth of the screen size. A coroutine loops forever: after each end of frame it
 * renders, waits two frames, then copies the result into output, which OnGUI stretches over the
 * screen. Frame reschedules itself every 1/25 s until Time.time passes 7, each time queueing
 * CreateImage to store a copy in allTex.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecordRND : MonoBehaviour {
	public Camera referenceCamera;
	Camera recordCam;
	public RenderTexture renderTex;
	public Texture2D output;
	public List<Texture2D> allTex = new List<Texture2D>();
	void Start() {
		var go = gameObject;
		recordCam = go.AddComponent<Camera>();
		// Parenting keeps the recorder following the reference camera.
		go.transform.parent = referenceCamera.transform;
		go.transform.position =referenceCamera.transform.position;
		recordCam.CopyFrom(referenceCamera);
		// Disabling the camera stops Unity's own rendering of it, so only the explicit Render call
		// fills renderTex.
		GetComponent<Camera>().enabled = false;
		// At 1920x1080 the texture is 192x108.
		renderTex = new RenderTexture(Mathf.RoundToInt(Screen.width/10f), Mathf.RoundToInt(Screen.height/10f), 1);
		output = new Texture2D(renderTex.width, renderTex.height);
		recordCam.targetTexture = renderTex;
		StartCoroutine(renderScreen());
	}

	void OnGUI() {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), output);
	}

	IEnumerator renderScreen()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			GetComponent<Camera>().Render();
			yield return null;
			yield return null;

			var prev = RenderTexture.active;
			// ReadPixels reads from the active render texture, so it is swapped in and the
			// previous one restored afterwards.
			RenderTexture.active = renderTex;
			output.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
			
			// Apply uploads the read pixels so OnGUI draws the new image.
			output.Apply();
			RenderTexture.active = prev;
			
			yield return null;
		}
	}

	void Frame()
	{
		if(Time.time>7) return;
		Invoke("Frame", 1/25f);
		Invoke("CreateImage", 0);
	}

	void CreateImage()
	{
		var tex = new Texture2D(renderTex.width, renderTex.height);
		RenderTexture.active = renderTex;
		
		tex.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height),0,0);
		if (Random.Range(0, 5) == 0)
		{
			tex.Apply();		
		}
		allTex.Add(tex);
	}



}
