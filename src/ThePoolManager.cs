using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Objects made once and used again: missiles, impacts, explosions.
/// </summary>
[System.Serializable]
public class ObjectPool
{
	public GameObject prefab;
	List<GameObject> pooled = new List<GameObject>();

	/// <summary>
	/// An inactive object; a new one is made from the prefab when the pool is empty.
	/// </summary>
	public GameObject GetObject()
	{
		if (pooled.Count > 0)
		{
			GameObject o = pooled[pooled.Count - 1];
			pooled.RemoveAt(pooled.Count - 1);
			return o;
		}
		GameObject made = Object.Instantiate(prefab);
		made.SetActive(false);
		return made;
	}

	public void PutGameObject(GameObject o)
	{
		o.SetActive(false);
		pooled.Add(o);
	}
}

public class ThePoolManager : MonoBehaviour
{
	public static ThePoolManager Instance;
	/// <summary>
	/// 0 missile impact, 1 missile, 2 homing missile, 3 car explosion, 5 turret hit.
	/// </summary>
	public ObjectPool[] allPools;

	void Awake()
	{
		Instance = this;
	}
}
