/*
 * Plays a flipbook animation on the material by moving its texture offset across a gridSize by
 * gridSize sheet, left to right, then one row down, wrapping back to the top-left cell.
 */
using UnityEngine;

public class BuringFire : MonoBehaviour {
	public Material BuringFIreMaterial;
	public float gridSize;
	public float delay = 0.06f;
	
	float x;
	float y;
	float step;

	void OnEnable () {
		step = 1f / gridSize;
		x = 0;
		// Starts at the top row: with gridSize 4, step is 0.25 and y is 0.75.
		y = step * (gridSize-1);
		BuringFIreMaterial.mainTextureScale = new Vector2(step, step);
		BuringFIreMaterial.mainTextureOffset = new Vector2(x, y);
		Invoke ("Set", 0.1f);
	}

	void Set () {
		x += step;
		if(x >= 1)
		{
			x = 0f;
			y -= step;
			if(y < 0)
			{
				x =0f;
				y = step * (gridSize-1);
			}
		}
		BuringFIreMaterial.mainTextureOffset = new Vector2(x, y);
		Invoke ("Set", delay);
	}

	void OnDisable () {
		CancelInvoke();
	}
}
