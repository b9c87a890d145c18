/*
 * Drives a revive-by-video button on the game-over screen. Once the extra life is used, the button
 * is hidden and disabled. Otherwise, while an ad is ready, the nudge input triggers a single
 * ShowRewardBasedVideo call.
 */
using UnityEngine;

public class ButtonRewardedVideo : MonoBehaviour {

	private bool clicked;
	public TextMesh myText;
	public Collider myColl;
	public SpriteRenderer myRend;
	
	void Start ()
	{
		clicked = false;
	}
	
	void Update ()
	{
		if(GameManager.Instance.isExtraLifeUsed())
		{
			myText.text = string.Empty;
			myRend.enabled = false;
			myColl.enabled = false;
			return;
		}
		// Nothing changes before game over, after a click, or when no ad manager exists.
		if(!GameManager.Instance.isGameOver() || clicked || MainosManager.Instance == null)
		{
			return;
		}
		if(MainosManager.Instance.isVideoReady())
		{
			myText.text = "观看广告\n复活";
			myColl.enabled = true;
			if(GamepadManager.Instance.Nudge())
			{
				Click();
			}
		}
		else
		{
			myText.text = "lanlelio";

			// Without a ready video the collider is off, so a click is rejected.
			myColl.enabled = false;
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
		MainosManager.Instance.ShowRewardBasedVideo();
	}
}
