/*
 * Keeps a fixed pool of inactive item box clones and hands one out at most once per minimumDelay.
 * Start fills the pool with count clones of itemBox. getItemBox returns an inactive clone only
 * when the delay has passed and UpgradeManager says not all items are activated; otherwise it
 * returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemPooler : MonoBehaviour 
{
	public int count = 1;
	public GameObject itemBox;
	public static ItemPooler current;

	List<GameObject> pooleditemBoxes;

	float nextPossibleSpawnTime;
	float minimumDelay = 1f;

	void Awake()
	{
		current = this;
	}
	// Use this for initialization
	void Start () 
	{
		CreateItemBoxPool();
	}
	void CreateItemBoxPool()
	{
		pooleditemBoxes = new List<GameObject>();
		for(int i = 0; i <count; ++i)
		{
			GameObject obj = Instantiate(itemBox);
			obj.SetActive(false);
			pooleditemBoxes.Add(obj);
		}
	}

	public GameObject getItemBox()
	{
		if(Time.time > nextPossibleSpawnTime)
		{
			for(int i = 0; i < pooleditemBoxes.Count; ++i)
			{
				if(!pooleditemBoxes[i].activeInHierarchy)
				{
					if(!UpgradeManager.Instance.areAllItemsActivated()){

						// The delay restarts only when a box is returned, so calls that find
						// nothing don't push the next spawn back.
						nextPossibleSpawnTime = Time.time + minimumDelay;
						return pooleditemBoxes[i];
					}
				}
			}
		}
		return null;
	}
}
