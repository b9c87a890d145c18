/*
 * Replaces a placeholder with a randomly picked car prefab of a chosen rarity, then removes the
 * placeholder. The rarity comes from the inspector or, with randomRarity, from a roll; the car
 * appears one unit above the placeholder with the same rotation.
 */
using UnityEngine;

public class ParkedCar : MonoBehaviour 
{
	public bool randomRarity = false;

	public int rarity = 0;
	public GameObject[] common;
	public GameObject[] uncommon;
	public GameObject[] rare;

	private float yOffset = 1f;

	void Awake () 
	{
        // Destroy takes effect after the current frame's update, so the spawning below still runs,
        // and the placeholder is removed even when spawning is cancelled.
        Destroy(gameObject);

		if(common == null || uncommon == null || rare == null)
		{
			MyDebug.Log("Cancel parked car spawning, because array null");
			return;

		}

		if(common.Length < 1 || uncommon.Length < 1 || rare.Length < 1)
		 
		{
			MyDebug.Log("Cancel parked car spawning, because of array length");
			return;

		}

		// With a random value v in [0,1): v < 0.06 gives rare, v < 0.4 uncommon, otherwise common,
		// roughly 6%, 34% and 60%.
		if(randomRarity)
		{
			float value = Random.value;
			if(value < 0.06f)
			{				
				rarity = 2;
				
			} else if(value < 0.4f)
			{
				rarity = 1;
				
			} else
			{		
				rarity = 0;

			}
			
		}

		int ID = 0;

		// Any rarity at or below zero counts as common and any above one as rare.
		if(rarity <= 0)
		{	
			// COMMON
			ID = Random.Range (0, common.Length);
			if(common[ID] != null)
			{
				MyDebug.Log("Instantiate COMMON id " + ID);
				GameObject instanssi = Instantiate(common[ID], transform.position + Vector3.up * yOffset, transform.rotation);
                // Activates the copy so an inactive prefab still shows up.
                instanssi.SetActive(true);
            }
			else
			{
				MyDebug.Log("Cancel COMMON parked car spawning, because array ID " + ID + " is null");
				
			}

		} else if(rarity == 1)
		{
			// UNCOMMON
			ID = Random.Range (0, uncommon.Length);
			if(uncommon[ID] != null)
			{
				MyDebug.Log("Instantiate UNCOMMON id " + ID);
				GameObject instanssi = Instantiate(uncommon[ID], transform.position + Vector3.up * yOffset, transform.rotation);
                instanssi.SetActive(true);
            }
			else
			{
				MyDebug.Log("Cancel UNCOMMON parked car spawning, because array ID " + ID + " is null");				
				
			}			

		}else
		{
			// RARE
			ID = Random.Range (0, rare.Length);
			if(rare[ID] != null)
			{
				MyDebug.Log("Instantiate RARE id " + ID);
				GameObject instanssi = Instantiate(rare[ID], transform.position + Vector3.up * yOffset, transform.rotation);
                instanssi.SetActive(true);
            }
			else
			{
				MyDebug.Log("Cancel RARE parked car spawning, because array ID " + ID + " is null");				
				
			}
			
		}

        gameObject.SetActive(false);


    }


}
