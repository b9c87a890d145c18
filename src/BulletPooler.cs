/*
 * Pre-builds pools of inactive clones for bullet and damage-effect prefabs and hands out any clone
 * that is currently inactive. Awake publishes the instance in the static current field, and Start
 * then fills four dictionaries keyed by prefab array index, each list holding count clones.
 * Objects go back to the pool simply by being deactivated, as BulletCS does when its tracer ends.
 * The getters never activate what they return, so callers must position the object and call
 * SetActive(true).
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletPooler : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, but the pools are filled only in Start; a getter called before that finds no
	/// key and returns null.
	/// </summary>
	public static BulletPooler current;
	public GameObject[] weaponBullets;
	public GameObject[] vehicleBullets;
	public GameObject[] playerDamage;
	public GameObject[] enemyDamage;
	public GameObject heliKill;
	public GameObject generalBullet;
	
	/// <summary>
	/// Clones per prefab; with the default 200 and three weaponBullets entries, 600 bullet objects
	/// are created.
	/// </summary>
	public int count = 200;
	private Dictionary<int, List<GameObject>> bullets = new Dictionary<int, List<GameObject>>();
	private Dictionary<int, List<GameObject>> carBullets = new Dictionary<int, List<GameObject>>();
	private Dictionary<int, List<GameObject>> pDamageObjs = new Dictionary<int, List<GameObject>>();
	private Dictionary<int, List<GameObject>> eDamageObjs = new Dictionary<int, List<GameObject>>();
	
	private List<BulletCS> bulletScript = new List<BulletCS>();
	
	private void Awake()
	{
		current = this;
	}

	// Use this for initialization
	void Start ()
	{
		CreateBulletPool();
		CreateDamagePool();
	}
	
	/// <summary>
	/// Key j matches the index in weaponBullets or vehicleBullets, so callers pass that index as
	/// type.
	/// </summary>
	void CreateBulletPool()
	{
		bullets = new Dictionary<int, List<GameObject>>();
		for (int j = 0; j < weaponBullets.Length; j++)
		{
			bullets.Add (j, new List<GameObject>());
			
			for (int i = 0; i < count; i++)
			{
				GameObject obj = Instantiate (weaponBullets[j]);
				obj.SetActive(false);
				bullets[j].Add(obj);
			}
		}
		
		
		carBullets = new Dictionary<int, List<GameObject>>();
		for (int j = 0; j < vehicleBullets.Length; j++)
		{
			carBullets.Add (j, new List<GameObject>());
			
			for (int i = 0; i < count; i++)
			{
				GameObject obj = Instantiate (vehicleBullets[j]);
				obj.SetActive(false);
				carBullets[j].Add(obj);
			}
		}
	}
	
	void CreateDamagePool()
	{
		pDamageObjs = new Dictionary<int, List<GameObject>>();
		for (int j = 0; j < playerDamage.Length; j++)
		{
			pDamageObjs.Add(j, new List<GameObject>());
			for (int i = 0; i < count; i++)
			{
				GameObject obj = Instantiate (playerDamage[j]);
				obj.SetActive(false);
				pDamageObjs[j].Add(obj);
			}
		}
		
		eDamageObjs = new Dictionary<int, List<GameObject>>();
		for (int j = 0; j < enemyDamage.Length; j++)
		{
			eDamageObjs.Add(j, new List<GameObject>());
			for (int i = 0; i < count; i++)
			{
				GameObject obj = Instantiate (enemyDamage[j]);
				obj.SetActive(false);
				eDamageObjs[j].Add(obj);
			}
		}
	}
	
	/// <summary>
	/// Linear scan that returns the first inactive clone; it logs and returns null when type has no
	/// pool or all of its clones are active.
	/// </summary>
	public GameObject getBullet(int type)
	{
		if (bullets != null && bullets.ContainsKey(type) && bullets[type] != null && bullets[type].Count != 0)
		{
			for(int i = 0; i < bullets[type].Count; i++)
			{
				if(!bullets[type][i].activeInHierarchy)
				{
					return bullets[type][i];
				}
			}
			MyDebug.Log("error: no bullet available");
			return null;
		}
		MyDebug.Log("error: bullet dictionary null");
		return null;
	}
	
	public GameObject getCarBullet(int type)
	{
		if (carBullets != null && carBullets.ContainsKey(type) && carBullets[type] != null && carBullets[type].Count != 0)
		{
			for(int i = 0; i < carBullets[type].Count; i++)
			{
				if(!carBullets[type][i].activeInHierarchy)
				{
					return carBullets[type][i];
				}
			}
			MyDebug.Log("error: no bullet available");
			return null;
		}
		MyDebug.Log("error: bullet dictionary null");
		return null;
	}
	
	/// <summary>
	/// Same scan as getBullet, but it also skips null entries, which covers clones destroyed
	/// elsewhere because Unity reports destroyed objects as null.
	/// </summary>
	public GameObject getPDamage(int damage)
	{
		if (pDamageObjs != null && pDamageObjs.ContainsKey(damage) && pDamageObjs[damage] != null && pDamageObjs[damage].Count != 0)
		{
			for(int i = 0; i < pDamageObjs[damage].Count; i++)
			{
				if(pDamageObjs[damage][i] != null && !pDamageObjs[damage][i].activeInHierarchy)
				{
					return pDamageObjs[damage][i];
				}
			}
			MyDebug.Log("error: no player damage available");
			return null;
		}
		MyDebug.Log("error: damage dictionary null");
		return null;
	}
	
	/// <summary>
	/// Returns the prefab reference itself, not a pooled clone.
	/// </summary>
	public GameObject getHeliKiller()
	{
		return heliKill;
	}
	
	/// <summary>
	/// Enemy counterpart of getPDamage, indexed by position in enemyDamage.
	/// </summary>
	public GameObject getEDamage(int damage)
	{
		if (eDamageObjs != null && eDamageObjs.ContainsKey(damage) && eDamageObjs[damage] != null && eDamageObjs[damage].Count != 0)
		{
			for(int i = 0; i < eDamageObjs[damage].Count; i++)
			{
				if(eDamageObjs[damage][i] != null && !eDamageObjs[damage][i].activeInHierarchy)
				{
					return eDamageObjs[damage][i];
				}
			}
			MyDebug.Log("error: no enemy damage available");
			return null;
		}
		MyDebug.Log("error: damage dictionary null");
		return null;
	}
}
