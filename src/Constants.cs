/*
 * Global sound flag, a store search link, and a helper that opens the rating page.
 */
using UnityEngine;

public class Constants
{
	public static bool isSoundOn =true; 
	public static string MoreLink = "market://search?q=eltetix" ;
	
	public static void GoToRate()
	{
		Application.OpenURL("market://details?id=com.syrazo.deathracers");
	}
}
