/*
 * Looks up a gamepad binding name from GamepadManager by actionID and bindingID, wraps it in
 * prefix and suffix, and writes it in upper case to this object's TextMesh.
 */
using UnityEngine;

public class RemapName : MonoBehaviour 
{

	private TextMesh myText;

	public string prefix=string.Empty;
	public string suffix=string.Empty;

	public int actionID;
	public int bindingID;

	[SerializeField] string[] debug={"Turbo", "Handbrake", "Use Item", "Nudge", "Steer Left", "Steer Right", "Accelerate", "Brake/Reverse"};

	void Start()
	{

		if(myText==null && gameObject.GetComponent<TextMesh>()!=null)
		{
			myText=gameObject.GetComponent<TextMesh>();
		}

		if(GamepadManager.Instance!=null && myText!=null)
		{


			string newName = prefix + GamepadManager.Instance.getBindingName(actionID, bindingID) + suffix;

			// Names of six characters or fewer raise the character size to at least 0.12.
			if(newName.Length<=6 && myText.characterSize<0.12f)
			{
				myText.characterSize=0.12f;
			}

			newName = newName.ToUpper();

			myText.text=newName;
		}
	}


}
