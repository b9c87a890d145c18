/*
 * On each press of I, finds every NPC, inactive ones included, and logs the active count over the
 * total, then each name on its own line.
 */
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
			int total = 0;
			int active = 0;
			string names = string.Empty;
			NPC[] npcs = UnityEngine.Object.FindObjectsOfType<NPC>(true);
			foreach (NPC npc in npcs)
			{
				total++;
				// activeSelf reads only the object's own flag, so an NPC under an inactive parent
				// still counts as active.
				if (npc.gameObject.activeSelf)
				{
					active++;
				}
				names = names + npc.gameObject.name + "\n";
			}
			MyDebug.Log("NPC cars: " + active + "/" + total + "\n" + names);
		}
	}
}
