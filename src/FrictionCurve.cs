using UnityEngine;

/// <summary>
/// The share of speed lost in a wall hit, by the impact's dot product.
/// </summary>
public class FrictionCurve : MonoBehaviour
{
	public static FrictionCurve Instance;
	public AnimationCurve dotProductToFrictionCurve;

	void Awake()
	{
		Instance = this;
	}
}
