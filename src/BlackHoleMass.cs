using UnityEngine;

public class BlackHoleMass : MonoBehaviour 
{

	public float _Mass;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Shader.SetGlobalFloat("_Mass", _Mass);
		Shader.SetGlobalVector("_BPOS", transform.position);
	}

	/// <summary>
	/// The editor's gizmo pass sets the same globals, so they update while the game is stopped too.
	/// </summary>
	void OnDrawGizmos()
	{
		Shader.SetGlobalFloat("_Mass", _Mass);
		Shader.SetGlobalVector("_BPOS", transform.position);
	}
}
