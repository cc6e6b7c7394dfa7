using UnityEngine;
using System;
using System.IO;

public class DetailsOfMesh : MonoBehaviour 
{
	public bool Execute;
	public int minVertices = 299;

	void OnDrawGizmos()
	{
		// Forces the editor-only tag and name on every gizmo pass.
		gameObject.tag = "EditorOnly";
		name = "DetailsOfMesh";

		if(!Execute)
			return;

		Execute = false;
		MeshFilter[] meshFilters = ((MeshFilter[])FindObjectsOfType(typeof(MeshFilter)));

		string verticesDetails = string.Empty;

		foreach(MeshFilter meshFilter in meshFilters)
		{
			Mesh mesh = meshFilter.sharedMesh;
			// Lists only meshes above minVertices, so 300 or more with the default of 299.
			// triangles holds three indices a triangle, so its length over three is the triangle count.
			if(mesh.vertexCount>minVertices){
				verticesDetails += ("Vertices Count :: " + mesh.vertexCount + ", TrisCount : " + mesh.triangles.Length / 3 + "  of " + meshFilter.gameObject.name) + "\n";
			}
		}

		// Overwrites the file in the working directory on each run.
		File.WriteAllText ("MeshVerticesData.txt", DateTime.Now + "\n\n\n\n" + verticesDetails);
	}
}
