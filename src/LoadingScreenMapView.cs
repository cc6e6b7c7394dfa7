/*
 * Shows the chosen map's image: mapIndex 1 uses mats[0], and 0 or below keeps the current
 * material.
 */
using UnityEngine;

public class LoadingScreenMapView : MonoBehaviour {
	public Material[] mats;
	// Use this for initialization
	void Start () {
		if(MapSelectionScreen.mapIndex > 0)
			GetComponent<Renderer>().sharedMaterial = mats[MapSelectionScreen.mapIndex - 1]; 
	}
}
