/*
 * On game over, the confirm input opens the results once; clicked blocks repeats, and a disabled
 * collider blocks the click.
 */
using UnityEngine;

public class ButtonBusted : MonoBehaviour {

	private bool clicked;
	public Collider myColl;

	void Start ()
	{
		clicked = false;
	}

	void Update ()
	{
		if(!GameManager.Instance.isGameOver() || clicked)
		{
			return;
		}
		if(GamepadManager.Instance.Confirm())
		{
			Click();
		}
	}

	void Click ()
	{
		if(myColl && !myColl.enabled)
		{
			return;
		}

		if(clicked)
		{
			return;
		}
		clicked = true;
		GameManager.Instance.ViewResults();
	}
}
