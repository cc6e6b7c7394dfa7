/*
 * Tests a car position against speed breaker zones in a fixed order and returns a zone's top speed
 * when the car enters it.
 */
using UnityEngine;
using System ;
using System.Linq;

[Serializable]
public class EachSBProperty{
	public float topSpeed;
	public Bounds bounds;
}

public class SpeedBreakerManager : MonoBehaviour {
	
	public EachSBProperty[] eachSBproperty ;
	
	public static SpeedBreakerManager Instance =null ;
	public int numberOfSB;
	
	void Start (){
		Instance =null;
		Instance = this ;
	}
	
	public bool CarInSpeedBreaker(Vector3 position, ref int counter,out float topSpeedGiven)
	{
		// Only the zone at counter is tested; on entry the caller's counter advances and wraps to
		// 0 at numberOfSB, so with 3 zones a counter of 2 becomes 0.
		if(eachSBproperty[counter].bounds.Contains(position)){

			topSpeedGiven = eachSBproperty[counter].topSpeed ;

			++counter;
			if(counter == numberOfSB)
				counter = 0;
			return true ;
		}
		else
		{
			topSpeedGiven = 0f ;
			return false ;
		}
	}
}
public class SpeedBreakerProperty :MonoBehaviour{
	public float topSpeedAllowed ;
}
