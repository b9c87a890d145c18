/*
 * Shows the tips on a TextMesh in shuffled order, moving to the next every 4.7 seconds after a 0.3
 * second delay and starting over after the last.
 */
using UnityEngine;

public class RandomTips : MonoBehaviour 
{

	public TextMesh myText;

	public string[] tips;
	string[] tutorial;
	string[] testDrive;
	string[] martinsValley;

	int index;

	// Use this for initialization
	void Start () 
	{
		if(myText!=null)
		{
			myText.text=string.Empty;
		}

		string lvl = string.Empty;

		if(PlayerPrefs.GetString("CurrentLevel")!=null && PlayerPrefs.GetString("CurrentLevel").Length>1)
		{
			lvl = PlayerPrefs.GetString("CurrentLevel");
		}
		else
		{
			lvl = "title";
		}

		if(tips.Length>0)
		{
			Shuffle();
			InvokeRepeating("Tip", 0.3f, 4.7f);
		}

	}

	void Tip()
	{
		if(myText!=null && tips.Length>0 && index<tips.Length)
		{
			myText.text = "" + tips[index].ToUpper();
		}

		index++;

		if(index>=tips.Length)
		{
			index = 0;
		}

	}



	void Shuffle()
	{
	    // Each slot i swaps with a random slot from i to the end, so every order is equally
	    // likely; the integer Random.Range excludes its upper bound.
	    for (int i = 0; i < tips.Length; i++)
	    {
	        string tmp = tips[i];
	        int r = Random.Range(i, tips.Length);
	        tips[i] = tips[r];
	        tips[r] = tmp;
	    }
	}

}
