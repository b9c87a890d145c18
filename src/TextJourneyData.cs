using UnityEngine;

/// <summary>
/// Journey data is read once at start and is not refreshed later.
/// </summary>
public class TextJourneyData : MonoBehaviour
{

    public TextMesh myText;

    // Use this for initialization
    void Start()
    {
        if (GameManager.Instance != null)
        {
            myText.text = GameManager.Instance.getJourneyData();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
