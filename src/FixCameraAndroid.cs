/*
 * Every frame, turns mainKamera back on and re-enables kamera if either was switched off.
 */
using UnityEngine;

public class FixCameraAndroid : MonoBehaviour 
{
	public GameObject mainKamera;
	public Camera kamera;

	void Update()
	{
		if(!mainKamera.activeSelf)
		{
			mainKamera.SetActive(true);
		}

		if(!kamera.enabled)
		{
			kamera.enabled = true;
		}

	}
}
