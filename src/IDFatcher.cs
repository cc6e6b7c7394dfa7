/*
 * Component marked to run in edit mode; its methods have empty bodies.
 */
using UnityEngine;

[ExecuteInEditMode]
public class IDFatcher : MonoBehaviour {

	void Start () {
	
	}
	public void WriteIDSToTextFile( string Gname, string PackageID) {
	}
}
