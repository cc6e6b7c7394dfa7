/*
 * When Execute is set, one gizmo pass reads the renderer's materials, which gives the renderer its
 * own copies.
 */
using UnityEngine;

public class CreateDuplicateMaterials : MonoBehaviour 
{
	public bool Execute;

	void OnDrawGizmos()
	{
		if(Execute){
			Execute = false;
			Material[] m = GetComponent<Renderer>().materials;
		}
	}
}
