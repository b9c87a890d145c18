/*
 * Shows one upgrade stat on a TextMesh. A localized title line is chosen once by skill, and a
 * second line is rebuilt every frame from UpgradeManager's current spec for that skill.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour {

	public TextMesh myText;
	public int skill; //0 speed, 1 health, 2 gun 

	string[] skillNames = { "SPEED", "HEALTH", "GUN" };
	/// <summary>
	/// Indexed by skill, so skill must be 0 to 2 or the lookup in Start throws.
	/// </summary>
	string[] skillNameLangKeys = { "lang_speed", "lang_health", "lang_gun" };

	string colorPrefix = "<color=#333333FF>";
	string colorSuffix = "</color>";

	string firstLine = string.Empty;
	string secondLine = string.Empty;

	string whiteArrow = string.Empty;
	string grayArrow = string.Empty;

	void Start () {
		if(!myText){
			myText = GetComponent<TextMesh>();
		}

		firstLine = LocalizationManager.Instance.getTranslation( skillNameLangKeys[skill] ) + "\n";
		secondLine = string.Empty;
		whiteArrow = MyUtils.asciiRight();
		// Same glyph as whiteArrow, wrapped in a rich-text color tag so that unearned levels draw
		// dimmed.
		grayArrow = colorPrefix + MyUtils.asciiRight() + colorSuffix;

		myText.text = firstLine + secondLine;
	}
	
	void Update () {
		if(UpgradeManager.Instance == null){
			return;
		}
		
		int temp = UpgradeManager.Instance.getCurrentSpec(skill);

		//speed

		if(skill == 0){
			// Five-arrow bar where spec n lights n+1 arrows. For example, spec 2 gives three white
			// arrows then two gray. Spec 4 or more, and any negative value, falls through to all
			// white.
			if(temp == 0){
				secondLine = whiteArrow + grayArrow + grayArrow + grayArrow + grayArrow;
			} else if (temp == 1){
				secondLine = whiteArrow + whiteArrow + grayArrow + grayArrow + grayArrow;
			} else if (temp == 2){
				secondLine = whiteArrow + whiteArrow + whiteArrow + grayArrow + grayArrow;
			} else if (temp == 3){
				secondLine = whiteArrow + whiteArrow + whiteArrow + whiteArrow + grayArrow;
			} else {
				secondLine = whiteArrow + whiteArrow + whiteArrow + whiteArrow + whiteArrow;
			}
		} else if(skill == 1){
			secondLine = string.Empty + temp + "HP";
		} else if (skill == 2){
			// The current spec is used as a weapon index, and the resulting name is shown in upper
			// case.
			secondLine = string.Empty + UpgradeManager.Instance.getWeaponName(UpgradeManager.Instance.getCurrentSpec(skill) );
			secondLine = secondLine.ToUpper ();
		}

		myText.text = firstLine + secondLine;
	}
}
