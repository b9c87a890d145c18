using UnityEngine;

/// <summary>
/// Perk description, uppercased and refreshed every frame.
/// </summary>
public class TextPerkDescription : MonoBehaviour
{
    public TextMesh myText;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        myText.text = UpgradeManager.Instance.getPerkDescription().ToUpper();
    }
}
