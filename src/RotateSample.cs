using UnityEngine;

/// <summary>
/// Rotate sample.
/// </summary>
public class RotateSample : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		// iTween RotateBy counts in whole turns, so 0.25 swings a quarter turn on x and back.
		iTween.RotateBy(this.gameObject, iTween.Hash("x", 0.25,"easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
