using UnityEngine;

public class BlackHoleMass : MonoBehaviour 
{

	public float _Mass;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// These globals are set only here, so they update only while gizmos draw.
	/// </summary>
	void OnDrawGizmos()
	{
		Shader.SetGlobalFloat("_Mass", _Mass);
		Shader.SetGlobalVector("_BPOS", transform.position);
	}
}
