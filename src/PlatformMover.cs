/*
 * Swings an object's local position back and forth on each axis between its start and start plus
 * that axis's offset. Each axis uses a cosine weight from 0 to 1 at its own speed in cycles per
 * second, driven by real time.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class PlatformMover : MonoBehaviour 
{		
	public float xSiirtyma;
	public float ySiirtyma;
	public float zSiirtyma;
	
	public float xNopeus = 0.1f;
	public float yNopeus = 0.1f;
	public float zNopeus = 0.1f;
	
	private Vector3 wantedLocalPos = new Vector3(0, 0, 0);
	
	private float startX;
	private float startY;
	private float startZ;

	private float xWeight;
	private float yWeight;
	private float zWeight;

    public bool ignoreGameManager = false;

    private bool disabled = false;

    void Start () 
	{
		startX = transform.localPosition.x;
		startY = transform.localPosition.y;
		startZ = transform.localPosition.z;
		wantedLocalPos = transform.localPosition;

		// With no offsets, or with every speed zero, the mover never runs.
		if(xSiirtyma == 0 && ySiirtyma == 0 && zSiirtyma == 0)
		{
			disabled = true;
		}

		if(xNopeus == 0 && yNopeus == 0 && zNopeus == 0)
		{
			disabled = true;
		}

    }
	



	
	
	
	// Update is called once per frame
	void Update () 
	{
        if (disabled) return;
        // && binds before ||, so photo mode stops movement even when ignoreGameManager is set,
        // while pause does not.
        if (!ignoreGameManager && GameManager.Instance != null && GameManager.Instance.isPaused || (GameManager.Instance != null && GameManager.Instance.isPhotoMode()))
		{
			return;
			
		}

		// Sine wave


		if(xSiirtyma != 0)
		{
		// At 0.1 cycles per second one round trip takes 10 seconds; at time zero the weight is 1,
		// the offset end.
		xWeight = (Mathf.Cos (Time.realtimeSinceStartup * xNopeus * 2 * 3.1415927f) * 0.5f) + 0.5f;
		}
		if(ySiirtyma != 0)
		{
		yWeight = (Mathf.Cos (Time.realtimeSinceStartup * yNopeus * 2 * 3.1415927f) * 0.5f) + 0.5f;
		}
		if(zSiirtyma != 0)
		{
		zWeight = (Mathf.Cos (Time.realtimeSinceStartup * zNopeus * 2 * 3.1415927f) * 0.5f) + 0.5f;
		}

		// Axes with zero offset keep their start value.
		if(xSiirtyma != 0)
		{
			wantedLocalPos.x = ((startX + xSiirtyma) * xWeight + startX * (1f - xWeight));			
		}

		if(ySiirtyma != 0)
		{
			wantedLocalPos.y = ((startY + ySiirtyma) * yWeight + startY * (1f - yWeight));
		}

		if(zSiirtyma != 0)
		{
			wantedLocalPos.z = ((startZ + zSiirtyma) * zWeight + startZ * (1f - zWeight));
		}


		transform.localPosition = wantedLocalPos;
	}
}
