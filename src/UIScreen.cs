using UnityEngine;

/// <summary>
/// Base of every menu screen; its buttons run Action_&lt;button name&gt; through
/// ButtonClickAnimation.ProcessInput.
/// </summary>
public class UIScreen : MonoBehaviour
{
	/// <summary>
	/// The previous arrow shows only when there is an item before index, the next arrow only when
	/// there is one after it.
	/// </summary>
	public static void NextPrevious(int index, int count, GameObject previous, GameObject next)
	{
		previous.SetActive(index > 0);
		next.SetActive(index < count - 1);
	}
}
