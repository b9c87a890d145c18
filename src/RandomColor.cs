/*
 * With chance repaintProbability (0.35 by default), sets every listed renderer to one color picked
 * from paints; otherwise leaves them unchanged.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour 
{

	public Color[] paints;
	public Renderer[] meshes;
	int randomi;
	public float repaintProbability=0.35f;

	void Start () 
	{

		if(Random.value > repaintProbability)
		{
			return;
		}

		randomi = Random.Range(0, paints.Length);

		for(int i=0;i<meshes.Length;i++)
		{
			meshes[i].material.color = paints[randomi];
		}
	}
	
}
