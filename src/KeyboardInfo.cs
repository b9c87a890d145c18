/*
 * Shows a notice for 0.8 s when a keyboard driving key is pressed while GamepadManager counts
 * exactly one device. Kirjoita writes the notice and shows the renderer, and PyyhiTeksti clears
 * the text and hides it. The pyyhitty flag stops the timeout from clearing it again every frame.
 */
using UnityEngine;

public class KeyboardInfo : MonoBehaviour {

    public Renderer myRend;
    public TextMesh myText;
    private float showUntil;
    private bool pyyhitty;

    void Awake()
    {
        if (myRend != null)
        {
            // The notice starts hidden, and only when a renderer is assigned, because PyyhiTeksti
            // writes to it.
            PyyhiTeksti();
        }
    }

    void Update()
    {
        if (GameManager.Instance == null || GamepadManager.Instance == null || myRend == null)
        {
            return;
        }

        // The notice is cleared before the game starts, after game over, or once its 0.8 s run
        // out.
        if (!GameManager.Instance.isGameStarted() || GameManager.Instance.isGameOver() || (Time.time > showUntil && !pyyhitty))
        {
            PyyhiTeksti();
        }

        if (GameManager.Instance.isGameOver())
        {
            return;
        }

        if (GamepadManager.Instance.getDeviceCount() == 1)
        {

            if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.D) || 
                Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) ||
                Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.LeftShift))
            {
                Kirjoita();
            }
        }
    }

    private void Kirjoita()
    {
        pyyhitty = false;
        // Each new key press pushes the timeout 0.8 s past the current time, so the notice stays
        // up while keys keep coming.
        showUntil = Time.time + 0.8f;
        if (myText != null)
        {
            myText.text = "Keyboard control disabled\nbecause of gamepad";
        }
        myRend.enabled = true;
    }

    private void PyyhiTeksti()
    {
        pyyhitty = true;
        showUntil = 0;
        if (myText != null)
        {
            myText.text = string.Empty;
        }
        myRend.enabled = false;
    }
}
