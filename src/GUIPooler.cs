using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The HP markers that a prop shows above itself (Breakable.GUIHelper), made once and handed out
/// idle. The taker activates a marker and sends it "Show" with the text.
/// </summary>
public class GUIPooler : MonoBehaviour
{
	public static GUIPooler current;
	public GameObject hpNPC;
	public int count = 5;

	List<GameObject> pooledHpNPC;

	void Awake()
	{
		current = this;
	}

	void Start()
	{
		pooledHpNPC = new List<GameObject>();
		for(int i = 0; i < count; ++i)
		{
			GameObject obj = Instantiate(hpNPC);
			obj.SetActive(false);
			pooledHpNPC.Add(obj);
		}
	}

	// An idle marker, or null when all are out.
	public GameObject GetHpNPC()
	{
		for(int i = 0; i < pooledHpNPC.Count; ++i)
		{
			if(!pooledHpNPC[i].activeInHierarchy)
			{
				return pooledHpNPC[i];
			}
		}
		return null;
	}
}
