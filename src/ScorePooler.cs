using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The money pickups that broken props drop (Breakable), made once and handed out idle. A pickup
/// waits where it was put until the player's car comes within pickupDistance; then it goes idle
/// and its money goes to the car's MoneyReceiver (PickedMoney).
/// </summary>
public class ScorePooler : MonoBehaviour
{
	public static ScorePooler current;
	public GameObject money;
	public int count = 20;
	public float pickupDistance = 5f;

	List<GameObject> pooledMoney;
	int[] values;

	void Awake()
	{
		current = this;
	}

	void Start()
	{
		pooledMoney = new List<GameObject>();
		values = new int[count];
		for(int i = 0; i < count; ++i)
		{
			GameObject obj = Instantiate(money);
			obj.SetActive(false);
			pooledMoney.Add(obj);
		}
	}

	/// <summary>
	/// An idle pickup worth value, or null when all are out. The caller places and activates it.
	/// </summary>
	public GameObject GetMoney(int value)
	{
		for(int i = 0; i < pooledMoney.Count; ++i)
		{
			if(!pooledMoney[i].activeInHierarchy)
			{
				values[i] = value;
				return pooledMoney[i];
			}
		}
		return null;
	}

	void Update()
	{
		Transform player = GameManager.Instance.getPlayerTransform();
		if(player == null)
		{
			return;
		}
		for(int i = 0; i < pooledMoney.Count; ++i)
		{
			if(pooledMoney[i].activeInHierarchy && (pooledMoney[i].transform.position - player.position).magnitude < pickupDistance)
			{
				pooledMoney[i].SetActive(false);
				player.SendMessage("PickedMoney", values[i], SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
