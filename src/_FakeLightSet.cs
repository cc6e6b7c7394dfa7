using UnityEngine;

/// <summary>
/// This also runs in edit mode, so shaders see the light position without play mode.
/// </summary>
[ExecuteInEditMode]
public class _FakeLightSet : MonoBehaviour {

	public Color _lightColor;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Shader.SetGlobalVector("_MainPlayerPositionWithLight", transform.position);
		Shader.SetGlobalColor("_lightColor", _lightColor);
	}

}
