/*
 * Keeps a scene-wide list of AI cars, cleared on Start and reached through a static Instance, and
 * picks one of them at random as an enemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class AICarsData : MonoBehaviour {

	public static AICarsData Instance;

	public List<AICar> allAICars = new List<AICar>();
	// Use this for initialization
	void Start () {
		Instance = this;
		allAICars.Clear ();
	}
	
	public Transform GetRandomEnemy(Transform exlude)
	{
		int LenAI = allAICars.Count;
		if (LenAI == 0) {
			return null;
		}
		else
		{
			// This makes a single uniform pick, because the int Random.Range excludes LenAI; if
			// the pick is exlude, null is returned rather than picking again.
			Transform enemy = allAICars[Random.Range(0,LenAI)].transform; //Random indicies
			if(enemy != exlude)
			{
				return enemy;
			}

		}

		return null;
	}
}
