using UnityEngine;
using DarkTonic.MasterAudio;

public class MouseCursor : MonoBehaviour 
{

	/// <summary>
	/// Seconds the mouse must stay still before the cursor hides again. Checks run once a second,
	/// so hiding can come up to a second later.
	/// </summary>
	private float timer = 1;
	/// <summary>
	/// Pixels moved on either axis between two checks to count as movement. Smaller jitter keeps
	/// the cursor hidden.
	/// </summary>
	private float moveTreshold = 40;
	private float myMousePosX = 0;
	private float myMousePosY = 0;
	private float lastMove = 0;


	// Use this for initialization
	void Start () {

		// Hide the cursor
		Cursor.visible = false;
		
		// Let's periodically check if the mouse has moved
		InvokeRepeating("MouseMovement", 1, 1);

	}
	
	// Periodically called to check wether the mouse moved or not
	void MouseMovement()
	{
		// We have to stop moving to start the timer
		if(Time.time > (lastMove + timer))
		{
			Cursor.visible = false;

		}

		// Lenght of the move was over the treshold
		if (Input.mousePosition.x - myMousePosX > moveTreshold
		    || Input.mousePosition.x - myMousePosX < -moveTreshold
		    || Input.mousePosition.y - myMousePosY > moveTreshold
		    || Input.mousePosition.y - myMousePosY < -moveTreshold) { 
		
			// Remember when the moving occured
			lastMove = Time.time;

			// Show the cursor
			Cursor.visible = true;

		}

		// Remember the cursor's position
		myMousePosX = Input.mousePosition.x;
		myMousePosY = Input.mousePosition.y;

	}


}
