/*
 * Shows the unfinished-robberies string in a TextMesh and wraps it in a rich-text colour tag. The
 * colour cycles through three hex colours every 0.075 s.
 */
using UnityEngine;

public class HeistGoalText : MonoBehaviour {

    public TextMesh myText;
    private float nextFlicker;
    private float flickerRate = 0.075f;
    private int i;
    private string[] m_Colors = { "#2BC5FFFF", "#F2093EFF", "#E7FF00FF" };
    private string cacheCol = "#F2093EFF";

    void Start()
    {
        myText.text = string.Empty;
    }

    void Update()
    {
        if (Time.time > nextFlicker)
        {
            Lista();


            nextFlicker = Time.time + flickerRate;

        }

        myText.text = "<color=" + cacheCol + ">" + GameManager.Instance.strUnfinishedRobberies() + "</color>";
    }

    private void Lista()
    {
        // The index advances before use and wraps to 0 past the end, so the colours come in the
        // order 1, 2, 0, 1 and so on.
        i++;
        if (i >= m_Colors.Length || i < 0)
        {
            i = 0;
        }
        if (m_Colors == null || m_Colors.Length < 1 || m_Colors[i] == null)
        {
            return;
        }
        else
        {
            cacheCol = m_Colors[i];
        }
    }
}
