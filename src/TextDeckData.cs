using UnityEngine;

/// <summary>
/// Shows the upgrade deck order, refreshed every frame.
/// </summary>
public class TextDeckData : MonoBehaviour
{
    public TextMesh myText;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        myText.text = UpgradeManager.Instance.getDeckOrder();
    }
}
