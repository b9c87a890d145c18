/*
 * On start, tells GameManager that the selection is not done.
 */
using UnityEngine;

public class ResetShopActivity : MonoBehaviour 
{

	void Start () 
	{
		GameManager.Instance.SelectionDone(false);	
	}


}
