/*
 * Forwards this sub-screen's Cancel and Remove presses to delegateScreen by their stored method
 * names, invoked with zero delay.
 */
using UnityEngine;

public class RemoveWeapnSubScreen : UIScreen 
{
	public UIScreen delegateScreen;
	public string CancelButtonMethodName;
	public string DeleteButtonMethodName;

	// Update is called once per frame
	void Update () 
	{
		ButtonClickAnimation.ProcessInput(this);
	}
	
	void Action_Cancel()
	{
		delegateScreen.Invoke(CancelButtonMethodName, 0);
	}
	
	void Action_Remove()
	{
		delegateScreen.Invoke(DeleteButtonMethodName, 0);
	}
}
