/*
 * Lets Backspace or the gamepad nudge hide and show a set of GameObjects, and forces them hidden
 * while a photo is being taken.
 */
using UnityEngine;

public class ToggleComponent : MonoBehaviour
{

    public Renderer[] targets;
    public GameObject[] targetGO;
    private bool currentToggle = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Backspace) || GamepadManager.Instance.Nudge())
        {
            // The toggle flips on key-down only, so holding the key changes it once.
            currentToggle = !currentToggle;
        }

        // Visibility is reapplied every frame, so the objects come back by themselves once the
        // photo ends.
        if (GameManager.Instance.takingPhoto())
        {
            ToggleAll(false);
        }
        else
        {
            ToggleAll(currentToggle);
        }
    }

    void ToggleAll(bool status)
    {
        for (int i = 0; i < targetGO.Length; i++)
        {
            targetGO[i].SetActive(status);
        }
    }
}
