using UnityEngine;

/// <summary>
/// A mounting-point marker of the weapon screen: open points take a dropped weapon, and the one
/// under the pointer shows selected.
/// </summary>
public class WeaponPosMarkerColorManager : MonoBehaviour
{
	public bool isOpen;
	public Color selectedColor = Color.green;
	public Color normalColor = Color.white;

	public void SetSelected()
	{
		GetComponent<Renderer>().material.color = selectedColor;
	}

	public void SetNormal()
	{
		GetComponent<Renderer>().material.color = normalColor;
	}
}
