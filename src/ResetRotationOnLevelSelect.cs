/*
 * Spins the object about the up axis at 30 degrees per second until GameManager reports waiting,
 * then moves it once 0.1 units toward world negative z and holds its starting rotation. The
 * rotation also resets whenever the SelectedLevel preference changes between frames.
 */
using UnityEngine;

public class ResetRotationOnLevelSelect : MonoBehaviour 
{

	int i;
	int previousLevel;
	Quaternion initRot=Quaternion.identity;

	bool zoomDone=false;

	void Awake () 
	{
		zoomDone=false;
		initRot = transform.rotation;
		i = PlayerPrefs.GetInt("SelectedLevel");
		previousLevel = i;
	}

	// Update is called once per frame
	void Update () 
	{
		if(!GameManager.Instance.getWaitingStatus())
		{
			transform.Rotate(Vector3.up * Time.deltaTime * 30);
		}
		else
		{
			Zoom();
		}

		i = PlayerPrefs.GetInt("SelectedLevel");

		if(previousLevel!=i || GameManager.Instance.getWaitingStatus())
		{
			ResetRot();
		}

		previousLevel = i;

	}

	void Zoom()
	{
		if(zoomDone)
		{
			return;
		}

		zoomDone=true;
					
		transform.Translate(-Vector3.forward * 0.1f, Space.World);
	}

	void ResetRot()
	{
		transform.rotation = initRot;
	}


}
