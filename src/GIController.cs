/*
 * Pushes fog, reflection, lightmap, ambient and tone values from the inspector into global shader
 * properties, and gives the main camera the fog colour as its background. Execute runs once at
 * Start and again on every editor gizmo pass unless isLocked is set, so edits show without
 * entering play mode.
 */
using UnityEngine;

public class GIController : MonoBehaviour {

	/// <summary>
	/// When true, gizmo passes stop overwriting the globals, but Start still applies them once.
	/// </summary>
	public bool isLocked;

	
	
	[SerializeField]
	public Color FogColor;
	[SerializeField]
	public float FogStart;
	[SerializeField]
	public float FogEnd;
	
	[SerializeField]
	public Texture2D CarRefectionRGB;

	[SerializeField]
	public Texture2D _LightMap;
	[SerializeField]
	public float LightMapMultiflication = 1;

	[SerializeField]
	public Color _AmbientColor = Color.white;

	[SerializeField]
	public float _ToneMap = 1;

	void Start () {
		Execute ();
	}

	void OnDrawGizmos()
	{
		if(!isLocked)
		Execute ();
	}
	
	
	void Execute()
	{
		
		Shader.SetGlobalFloat("_FogStart", FogStart);
		Shader.SetGlobalFloat("_FogEnd", FogEnd);
		Shader.SetGlobalColor("_FogColor", FogColor);
		// Camera.main finds the camera tagged MainCamera; with none in the scene this line throws.
		Camera.main.backgroundColor = FogColor;
		Shader.SetGlobalTexture ("_CarRefectionRGB", CarRefectionRGB);
		Shader.SetGlobalFloat ("LightMapMultiflication", LightMapMultiflication);

		// Only a set lightmap is pushed, so clearing the field leaves the last global texture in
		// place.
		if(_LightMap)
			Shader.SetGlobalTexture ("_LightMap", _LightMap);

		Shader.SetGlobalColor("_AmbientColor", _AmbientColor);
		Shader.SetGlobalFloat("_ToneMap",_ToneMap);
	}
}
