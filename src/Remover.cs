using UnityEngine;

public class Remover : MonoBehaviour 
{

	bool removed=false;

	// Use this for initialization
	void Start () 
	{
		removed=false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GameManager.Instance!=null && GameManager.Instance.isGameOver())
		{
			Remove();
		}
	}

	void Remove()
	{
		// Makes the object disable only once, even though game over persists.
		if(removed)
		{
			return;
		}

		removed=true;
		gameObject.SetActive(false);
	}



}
