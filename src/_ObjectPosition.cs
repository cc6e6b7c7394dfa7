using UnityEngine;

public class _ObjectPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Shader.SetGlobalVector("_ObjectPosition", transform.position);
	}

	/// <summary>
	/// Also pushed here so the scene view updates outside play mode.
	/// </summary>
	void OnDrawGizmos()
	{
		Shader.SetGlobalVector("_ObjectPosition", transform.position);
	}
}
