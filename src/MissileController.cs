/*
 * Drives a pooled missile that flies forward at 100 units per second. On enable it schedules
 * detachment from its launcher, an optional target search and a five-second return to the pool.
 * Intelligent missiles home on a random AI car, or spin by a small deviation when they have none.
 * On a trigger hit while on screen, it returns to its pool and parents an effect from pool 0 to
 * the hit object. Damage is sent on every hit and is tagged with the launcher's ID.
 */
using UnityEngine;

public class MissileController : MonoBehaviour {
	
	public bool isIntelligent;
	public Transform TargetIfIntelligent;
	
	Vector3 randomDeviation;
	public Transform exclude;
	
	int IndexOfPool=1;
	Collider __collider;
	Collider _collider{
		get{
			if(!__collider)
				__collider = GetComponent<Collider>();
			return __collider;
		}
	}
	int myLayer;
	void Start () {
		IndexOfPool = isIntelligent?2:1;
	}
	void OnEnable(){
	
		if( isIntelligent ) {
			randomDeviation = new Vector3( -0.2f , 0 , 0 );
     		Invoke("FindTarget", 1);
		}
		Invoke("Exclude" , 0.1f);
		Invoke ("SelfDestruct" , 5);
	}
	
	/// <summary>
	/// Runs 0.1 s after enable. The parent at that moment is recorded as the launcher, and its
	/// layer filters targets in death match. The missile is then unparented and its collider
	/// enabled.
	/// </summary>
	void Exclude(){
		exclude = myTransform.parent;
		myLayer = exclude.gameObject.layer;
		myTransform.parent = null;
		_collider.enabled = true;
	}
	
	void OnDisable(){
		TargetIfIntelligent = null;
		CancelInvoke();
	}
	
	void SelfDestruct(){
		_collider.enabled = false;
		myTransform.parent = null;
		ThePoolManager.Instance.allPools[IndexOfPool].PutGameObject(gameObject);
	}
	
	void FindTarget(){
		int t = AICarsData.Instance.allAICars.Count;
		if( t >0 ) {
			TargetIfIntelligent = AICarsData.Instance.allAICars[Random.Range(0, t) ].transform;
			Transform r = TargetIfIntelligent.root;
			if( Multiplayer_Client.gametype == GameType.DeathMatch ) {
				// In a death match, a target on the shooter's own layer is also dropped, so same-layer
				// cars are never chosen.
				if(r == exclude || r.gameObject.layer == myLayer)
					TargetIfIntelligent = null;
			}
			else {
				if(r == exclude )
					TargetIfIntelligent = null;
			}
		}
		
		// Set whether or not a target was kept. Without a target, it is applied as a per-frame
		// rotation.
		randomDeviation = new Vector3( -0.1f , Random.Range(-1f , 1f) , 0 );
		
	}
	
	void Update () {
		if(isIntelligent) {
			if( TargetIfIntelligent) {
				myTransform.LookAt(TargetIfIntelligent);
			}
			else {
				myTransform.Rotate(randomDeviation);
			}	
		}
		
		myTransform.Translate(Vector3.forward * Time.deltaTime*100);
		
	}
	
	public Transform myTransform;
	
	void OnTriggerEnter(Collider c){
		Collider hitted = c;
		if( visible ) {
			_collider.enabled = false;
			ThePoolManager.Instance.allPools[IndexOfPool].PutGameObject(gameObject);
			GameObject ob = ThePoolManager.Instance.allPools[0].GetObject();
			ob.transform.position = myTransform.position;
			ob.SetActive(true);
			ob.transform.parent = hitted.transform;
		}
		
		// Homing missiles deal 5 damage, plain ones 3.
		if(isIntelligent) {
			hitted.SendMessage("AquireDamage", new DamageData(exclude, 5 , AssignAllInGameStart.Instance.TransformToID[exclude]), SendMessageOptions.DontRequireReceiver );
		}
		else {
			hitted.SendMessage("AquireDamage", new DamageData(exclude , 3 , AssignAllInGameStart.Instance.TransformToID[exclude]), SendMessageOptions.DontRequireReceiver );
		}
	}
	
	bool visible = false;
	
	    void OnBecameVisible() {
        visible =true;
    }
    
    void OnBecameInvisible() {
        visible = false;
    }
}
