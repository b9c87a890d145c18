using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DebugListNPC : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.I))
		{
			int num = 0;
			int num2 = 0;
			string text = string.Empty;
			NPC[] array = UnityEngine.Object.FindObjectsOfType<NPC>(true);
			foreach (NPC nPC in array)
			{
				num++;
				if (nPC.gameObject.activeSelf)
				{
					num2++;
				}
				text = text + nPC.gameObject.name + "\n";
			}
			MyDebug.Log("NPC cars: " + num2 + "/" + num + "\n" + text);
		}
	}
}
