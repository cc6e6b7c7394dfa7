using UnityEngine;

/// <summary>
/// On a network car's body renderer: tells the car when it becomes visible or not.
/// </summary>
public class VisibiltyCallBack : MonoBehaviour
{
	public CarControllerv2MM callBack;

	void OnBecameVisible()
	{
		callBack._OnBecameVisible();
	}

	void OnBecameInvisible()
	{
		callBack._OnBecameInvisible();
	}
}
