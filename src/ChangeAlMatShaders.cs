/*
 * When change is set, the next gizmo pass clears it and points every shared material on this
 * renderer at the shader found by that name.
 */
using UnityEngine;

public class ChangeAlMatShaders : MonoBehaviour 
{
	public string shader = "PrileTec/_DeathRaceClone/MobileCustomLightMapGI";

	public bool change = true;
	void OnDrawGizmos()
	{
		if(change)
		{
			change = false;
			Material[] ms = GetComponent<Renderer>().sharedMaterials;
			
			foreach(Material m in ms)
			{
				m.shader = Shader.Find(shader);
			}
		}
	}
}
