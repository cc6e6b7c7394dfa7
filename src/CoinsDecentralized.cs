using UnityEngine;

/// <summary>
/// Both lifecycle methods are empty, so this component has no behaviour.
/// </summary>
public class CoinsDecentralized : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
