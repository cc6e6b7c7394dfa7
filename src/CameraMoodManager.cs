/*
 * Changes the follow camera's height as the car passes through an ordered series of boxes. A timer
 * with a random delay runs the check, starting five seconds after Start. Only the current box is
 * tested, and when the car reaches it the height is applied and the index moves on, wrapping back
 * to the first box.
 */
using UnityEngine;
using System ;
using System.Linq;

[Serializable]
public class EachSetting{
	public GameObject obj;
	public bool revertToNormal;
	public Bounds bounds;
}

public class CameraMoodManager : MonoBehaviour {
	Transform car;
	public SmoothFollow smtFollow;
	
	public EachSetting[] eachSettings;
	float settingsLength = 0f ;
	int indexOfCurrentSetting = 0;
	float idealHeight ;
	// Use this for initialization
	void Start () {
		settingsLength = eachSettings.Length;
		this.enabled =false ;
		Invoke("PostStart",5f) ;
	}
	void PostStart (){
		car = GameObject.Find("Car").transform;
		idealHeight = smtFollow.height ;
		
		this.enabled = true ;
		Invoke("Check", UnityEngine.Random.Range(0.06f,0.1f)) ;
	}
	void Check () {
		if(eachSettings[indexOfCurrentSetting].bounds.Contains(car.position)){
			// revertToNormal restores the height saved in PostStart; otherwise a fixed 1.5 is
			// used.
			smtFollow.height = ((eachSettings[indexOfCurrentSetting].revertToNormal) ? idealHeight : 1.5f);
			
			++indexOfCurrentSetting ;
			if(indexOfCurrentSetting == settingsLength)
				indexOfCurrentSetting =0 ;
		}
		Invoke("Check", UnityEngine.Random.Range(0.06f,0.1f)) ;
	}
	
}
