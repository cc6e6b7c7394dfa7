/*
 * Shows one weapon at a time from weapnList at idealPosition, spinning it every frame and showing
 * its name and cost. Increment and Decrement move a clamped index and call Set. Set moves the
 * weapon that was shown away and undoes its scaling, then places and scales the new one. Two
 * helpers act on the whole list at once, either moving every weapon far below the scene or turning
 * them on or off.
 */
using UnityEngine;

public class WeaponsSelectionLogic : MonoBehaviour
{
	public GameObject[] weapnList;
	public Transform idealPosition;
	int Index;
	
	[HideInInspector]public GameObject CurrentWeaponLink;
	[HideInInspector]public WeaponController currentWpnCntrl;
	
	public TextMesh weaponNameText;
	public TextMesh weaponCostText;
	
	public Vector3 IdealScaleOfWeapon;
	public GameObject[] PrevNext = new GameObject[2];
	
	/// <summary>
	/// Each enable starts again from the first weapon.
	/// </summary>
	void OnEnable ()
	{	
		Index = 0;
		Set();
	}
	
	public void MoveWeaponsShowTheyWouldBeNotVisible()
	{
		foreach(GameObject wpn in weapnList)
		{
			if(wpn)
			{
				wpn.transform.position = new Vector3(0,-1000,0);
			}
		}
	}	

	public void DoShowWeapons(bool show)
	{
		foreach(GameObject wpn in weapnList)
		{
			if(wpn)
			{
				wpn.SetActive(show);
			}
		}
	}
	
	public void Increment()
	{
		Index++;
		if(Index >= weapnList.Length){
			Index = weapnList.Length-1;
		}
		
		Set();
	}
	
	public void Decrement()
	{
		Index--;
		if(Index <= 0){
			Index = 0;
		}
		
		Set();
		
	}
	
	void Set()
	{
		if(CurrentWeaponLink)
		{
			// This restore has to run before currentWpnCntrl is reassigned below, because it needs
			// the outgoing weapon's extents to undo its scale exactly.
			CurrentWeaponLink.transform.position = new Vector3(0,-100,0);
			
			Vector3 size = currentWpnCntrl.SizeOfWholeWeapon.extents;
			float AvgUsingZAndY = size.z+size.y;
			
			CurrentWeaponLink.transform.localScale = (CurrentWeaponLink.transform.localScale*(AvgUsingZAndY)/3f);
		}		
		
		CurrentWeaponLink = weapnList[Index];
		
		CurrentWeaponLink.transform.position = idealPosition.position;
		
		currentWpnCntrl = CurrentWeaponLink.GetComponent<WeaponController>();
		
		weaponNameText.text = currentWpnCntrl.myProperties.Name;
		weaponCostText.text = "Buy "+currentWpnCntrl.Cost+" Coins";
		
		
		{
			Vector3 size = currentWpnCntrl.SizeOfWholeWeapon.extents;
			float AvgUsingZAndY = size.z+size.y;
			
			IdealScaleOfWeapon = CurrentWeaponLink.transform.localScale;
			// Scales each weapon so its y plus z extents come to about 3. For example, extents z
			// 0.5 and y 1 sum to 1.5, so the scale is doubled here and multiplied by 1.5/3 when
			// the weapon is put away.
			CurrentWeaponLink.transform.localScale = CurrentWeaponLink.transform.localScale*(1/AvgUsingZAndY)*3;
		}
		
		UIScreen.NextPrevious(Index,weapnList.Length,PrevNext[0],PrevNext[1]);
	}
	
	void Update ()
	{
		if(CurrentWeaponLink)
		{
			CurrentWeaponLink.transform.Rotate(Vector3.up*Time.deltaTime*100);
		}
	}
}
