/*
 * Cycles the MeshFilter through carMesh on each Y key press, wrapping back to index zero, and then
 * paints every renderer under it with one random texture from GameManager.
 */
using UnityEngine;

public class RandomCarMesh : MonoBehaviour 
{

	public MeshFilter myMesh;
	public Mesh[] carMesh;
	int i;
	Renderer[] carParts;
	Texture2D myPaint;

	void Start () 
	{
		i=0;
		myMesh.mesh = carMesh[i];
	}
	
	
	void Update () 
	{
		if(Input.GetKeyDown("y"))
		{
			ChangeMesh();
		}
	}
	
	void ChangeMesh()
	{
		i++;
		
		if(i>=carMesh.Length)
		{
			i=0;
		}
			
		myMesh.mesh = carMesh[i];

		// carParts is filled only here, just before Repaint reads it.
		carParts = myMesh.gameObject.GetComponentsInChildren<Renderer>();
		Repaint();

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
