/*
 * On start, picks one texture from GameManager according to myType and applies it to this object's
 * own renderer or to all renderers beneath it. Nothing is painted when no GameManager exists or no
 * renderers are found.
 */
using UnityEngine;

public class RandomTexture : MonoBehaviour 
{
	public enum PaintType{random, police, manualPick, humanRobber, humanCivilian, player};
	public PaintType myType = PaintType.random;

	public enum Specified {sininen, tumma, keltainen, pakettiauto, OG, vihrea, punainen};
	public Specified specified=Specified.sininen;

	public bool ignoreChildren=false;

	Renderer[] carParts;
	Texture2D myPaint;

	void Start () 
	{
	
		if(GameManager.Instance==null)
		{
			MyDebug.Log("no gamemanager");
			return;
		}

		if(ignoreChildren)
		{
			// With ignoreChildren set, only this object's own renderer is painted, not those of
			// its children.
			carParts = new Renderer[1];
			carParts[0] = this.gameObject.GetComponent<Renderer>();
		}
		else
		{
			carParts = this.gameObject.GetComponentsInChildren<Renderer>();
		}

		if(carParts!=null && carParts.Length>0)
		{
			Repaint();
		}

	}

	void Repaint()
	{

		switch(myType)
		{
			case PaintType.random:
			myPaint = GameManager.Instance.getRandomTexture();
		break;

			case PaintType.police:
			myPaint = GameManager.Instance.getRandomCopTexture();
		break;

			case PaintType.manualPick:
			// Specified is passed by its enum position, so reordering its members changes which
			// index is requested: sininen gives 0 and OG gives 4.
			myPaint = GameManager.Instance.getTexture((int)specified);
		break;

			case PaintType.humanRobber:
			myPaint = GameManager.Instance.getRandomHumanRobberTexture();
		break;

			case PaintType.humanCivilian:
			myPaint = GameManager.Instance.getRandomHumanTexture();
		break;

			case PaintType.player:
			myPaint = GameManager.Instance.getPlayerTexture();
		break;
		}

		for(int t=0;t<carParts.Length;t++)
		{
			carParts[t].material.mainTexture=myPaint;
		}
	
	}

}
