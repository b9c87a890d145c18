/*
 * On a left click, moves target to the point a main-camera ray through the cursor hits; a miss
 * leaves it in place.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class MouseShoot : MonoBehaviour 
{
	public Transform target;

	void Update () 
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) 
			{
				target.position = hit.point;

			}

		}


	}


}
