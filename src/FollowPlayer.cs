using UnityEngine;

/// <summary>
/// This script only used to keep this object up with target
/// </summary>

public class FollowPlayer : MonoBehaviour 
{
	private Transform me;
	private Transform player;

	void Start () 
	{
		me = transform;
	}
	
	void Update () 
	{
		// Waits until GameManager reports a player transform.
		if(GameManager.Instance == null || GameManager.Instance.getPlayerTransform () == null || me ==null)
		   return;
		if(player == null)
		{
			//get player only once
			player = GameManager.Instance.getPlayerTransform ();
		}
		// Copies position only; rotation is left unchanged.
		me.position = player.position;
	}
}
