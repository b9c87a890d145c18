/*
 * Cycles a text mesh through fixed headlines, showing the first at start and advancing one every
 * eight seconds while a chase is running and the object is active.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class NewsText : MonoBehaviour 
{
	private TextMesh myText;	
	private float delay = 8f;
	private int i;
	private string[] news = {"SHOTGUN BLAST FIRED AT HONEST HANK'S STORE" 
                            , "UNIDENTIFIED VEHICLE CAUSES HAVOC AT NEARBY MALL"
                            , "DRIVER FLEES POLICE AT SUBURBAN NEIGHBORHOOD"
                            , "WEATHER TODAY IS SUNNY AND PARTLY CLOUDY"
                            , "ARMED ROBBERIES REPORTED IN HAVEN HILLS"
                            , "APPREHENSION OF SUSPECTS ONGOING"};

	void Start () 
	{
		myText = GetComponent<TextMesh>();
		i = 0;
		myText.text = news[i];

		InvokeRepeating ("WriteNews", delay, delay);
	}
	
	void WriteNews()
	{
		if(GameManager.Instance.getChaseStatus() && gameObject.activeInHierarchy)
			StartCoroutine ("Prompter");
	}
	
	IEnumerator Prompter()
	{
		// Wraps to the first headline after the last, so the six headlines repeat in order.
		i++;
		if(i >= news.Length)
		{
			i = 0;
		}

		// Blanking the text for 0.15 seconds gives a short flicker between headlines.
		myText.text = " ";
		yield return new WaitForSeconds (0.15f);
		myText.text = news[i];
	}
	
}
