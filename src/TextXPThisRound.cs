/*
 * Keeps a TextMesh blank until game over, then shows the experience gained this round. Zero XP
 * leaves it blank.
 */
using UnityEngine;

public class TextXPThisRound : MonoBehaviour
{

    public TextMesh myText;

    // Use this for initialization
    void Start()
    {
        if (myText != null)
        {
            myText.text = "";
        }
    }

    void Update()
    {
        if (GameManager.Instance.isGameOver() && myText != null)
        {
            if (GameManager.Instance.getThisRoundExperience() > 0)
            {
                // Rewritten every frame after game over, so it tracks any late change to the
                // round's XP.
                myText.text = "EXPERIENCE: +" + GameManager.Instance.getThisRoundExperience() + "XP";
            }
        }
    }
}
