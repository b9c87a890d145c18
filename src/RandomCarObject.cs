/*
 * Shows one car object at a time, starting with a random one, and steps to the next on each Y key
 * press, wrapping after the last. After each step, the shown car's renderers all get one random
 * texture from GameManager. The starting car keeps its own paint.
 */
using UnityEngine;

public class RandomCarObject : MonoBehaviour 
{

	public GameObject[] carObject;
	int i;
	Renderer[] carParts;
	Texture2D myPaint;

	void Start () 
	{
		i=Random.Range(0, carObject.Length);
		ShowCar(i);
	}
	
	
	void Update () 
	{
		if(Input.GetKeyDown("y"))
		{
			ChangeObject();
		}
	}
	
	void ChangeObject()
	{
		i++;
		
		if(i>=carObject.Length)
		{
			i=0;
		}


		ShowCar(i);
		carParts = carObject[i].GetComponentsInChildren<Renderer>();
		Repaint();

	}


	void ShowCar(int id)
	{
			// Every car is hidden first so that only the chosen one stays active.
			foreach (GameObject go in carObject)
			{
				go.SetActive(false);
			}

			carObject[id].SetActive(true);

	}


	void Repaint()
	{

		myPaint = GameManager.Instance.getRandomTexture();
		
		for(int t=0;t<carParts.Length;t++)
		{
			carParts[t].material.mainTexture=myPaint;
		}
	
	}

}
