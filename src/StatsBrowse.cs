/*
 * Shows the nickname and stats of one map in two TextMeshes, which stay hidden until the player
 * gives input. Up or down toggles the display, and left or right steps through maps with
 * GameManager.getNextMapName while it is shown. Update rewrites both texts every frame from
 * GameManager, so they always reflect the current mapName.
 */
using UnityEngine;

public class StatsBrowse : MonoBehaviour
{

    public TextMesh myTitle;
    public TextMesh myText;
    public string mapName = "tutorial";

    private Renderer titleRend;
    private Renderer textRend;
    private bool anyKeyPressed = false;
    private bool visibility = false;

    // Use this for initialization
    void Start()
    {
        titleRend = myTitle.gameObject.GetComponent<Renderer>();
        textRend = myText.gameObject.GetComponent<Renderer>();

        this.Visibility(false);
    }

    void Visibility(bool status)
    {
        this.visibility = status;
        titleRend.enabled = status;
        textRend.enabled = status;
    }

    void Update()
    {
        // Visibility follows anyKeyPressed a frame late, because the flag is changed further down
        // in this method or in Click.
        if (anyKeyPressed && !visibility)
        {
            this.Visibility(true);
        }

        if (GamepadManager.Instance.UpToggle() || GamepadManager.Instance.DownToggle())
        {
            // Up or down flips the flag; when it turns on, the texts reappear on the next frame
            // through the check above.
            anyKeyPressed = !anyKeyPressed;
            if (!anyKeyPressed)
            {
                this.Visibility(false);
            }

        }

        if (GamepadManager.Instance.RightTrigger() || GamepadManager.Instance.RightToggle())
        {
            Click(1);
        }
        else if (GamepadManager.Instance.LeftTrigger() || GamepadManager.Instance.LeftToggle())
        {
            Click(-1);
        }

        myTitle.text = GameManager.Instance.getMapNickname(mapName).ToUpper();
        myText.text = "" + GameManager.Instance.getMapStats(mapName).ToUpper();
    }

    /// <summary>
    /// While hidden, any direction only reveals the panel on the next frame and does not change the
    /// map. Otherwise zero or positive goes to the next map and negative goes to the previous one,
    /// followed by the menu sound.
    /// </summary>
    public void Click(int suunta)
    {
        if (!visibility)
        {
            anyKeyPressed = true;
            return;
        }

        if (suunta >= 0)
        {
            mapName = GameManager.Instance.getNextMapName(mapName, true);
        }
        else
        {
            mapName = GameManager.Instance.getNextMapName(mapName, false);
        }
        Efektit();
    }

    private void Efektit()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.MenuSelection();
        }
    }
}
