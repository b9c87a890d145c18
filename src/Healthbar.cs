/*
 * Drives one progress bar per frame by stretching this transform along local x to a fraction read
 * from GameManager or UpgradeManager, and by colouring or hiding a renderer and a text label.
 * Start resets the scale and stores the renderer's starting colour so it can be restored later.
 * Update then calls one of five bar routines chosen by progressBarType, and does nothing while
 * chaseOnly is set and no chase is running. The health bar switches to the armour colour when HP
 * exceeds the base maximum, and flickers between black and the critical colour below 2 HP.
 */
using UnityEngine;

public class Healthbar : MonoBehaviour {

    private Transform me;
    public enum ProgressBar {hp,turbo,mod,xp,xpAnim};
    public ProgressBar progressBarType;
    public TextMesh myText;
    public Renderer rendi;
    private Color origColor;
    public Color healthCritical = Color.red;
    public Color armorColor = new Color(0.24f, 0.70f, 0.74f, 1f);
    private bool critical;
    private float nextFlicker;
    private float flickerRate = 0.35f;
    private Color[] m_Colors = {Color.cyan, Color.magenta, Color.yellow };
    private bool colorSwitch;
    private Color cacheCol = Color.red;
    public bool chaseOnly = true;


    private void Start () {

        me = GetComponent<Transform>();
        me.localScale = Vector3.one;

        if (rendi != null)
        {
            // Kept so the health and turbo bars can return to their inspector colour after showing
            // armour or flicker colours.
            origColor = rendi.material.color;
        }


        switch (progressBarType)
        {
            case ProgressBar.turbo:
                {
                    // A turbo bar starts at width 0.01, so it looks empty until the first Update
                    // sets its real width.
                    me.localScale = Vector3.up + Vector3.forward + Vector3.right*0.01f;
                }
                break;
        }
    }

    private void Update ()
    {
        if (GameManager.Instance == null || me == null)
        {
            return;
        }
        if (chaseOnly && !GameManager.Instance.getChaseStatus())
        {
            return;
        }

        switch (progressBarType)
        {
            case ProgressBar.hp:
                {
                    HealthBar();
                }
                break;
            case ProgressBar.turbo:
                {
                    TurboBar();
                }
                break;
            case ProgressBar.mod:
                {
                    ModBar();
                }
                break;
            case ProgressBar.xp:
                {
                    XpBar();
                }
                break;
            case ProgressBar.xpAnim:
                {
                    XpAnim();
                }
                break;
        }
    }

    private void HealthBar()
    {
        // Only x follows the percent while y and z stay at 1; for example 0.5 gives a scale of
        // (0.5, 1, 1).
        me.localScale = Vector3.up + Vector3.forward + Vector3.right * GameManager.Instance.getHealthPercent();
        myText.text = GameManager.Instance.strHealth();

        // The critical flag follows whether HP is below 2, so it flips on at 1 HP and back off at
        // 2 or more.
        if (!critical && GameManager.Instance.getCurrentHP() < 2)
        {
            critical = true;
        }
        if (critical && GameManager.Instance.getCurrentHP() >= 2)
        {
            critical = false;
        }

        if (!critical)
        {
            // The base maximum leaves out the extra HP from upgrades. With a max of 5 and 2 extra,
            // the base is 3, so 4 HP counts as armour and uses armorColor.
            int max = GameManager.Instance.getCurrentMaxHP() - UpgradeManager.Instance.getExtraHP();
            if (GameManager.Instance.getCurrentHP() > max)
            {
                rendi.material.color = armorColor;
            }
            else
            {
                rendi.material.color = origColor;
            }
        }
        else
        {
            rendi.material.color = blinkingHealthCol();
        }
    }

    private Color blinkingHealthCol()
    {
        // The colour toggles at most once per flickerRate, so it alternates every 0.35 s. Between
        // toggles the cached colour is returned unchanged.
        if (Time.time > nextFlicker)
        {
            colorSwitch = !colorSwitch;
            if (colorSwitch)
            {
                cacheCol = Color.black;
            }
            else
            {
                cacheCol = healthCritical;
            }

            nextFlicker = Time.time + flickerRate;
        }
        return cacheCol;
    }

    

    private void TurboBar()
    {
        if (GameManager.Instance.getTurbo())
        {
            myText.text = string.Empty;
            rendi.enabled = false;
        }
        else
        {
            rendi.enabled = true;
            // Below 0.98 the bar is drawn in the armour colour and the label keeps its last text.
            // From 0.98 up it takes the original colour and shows its label.
            if (GameManager.Instance.getTurboPercent() < 0.98f)
            {
                rendi.material.color = armorColor;
            }
            else
            {
                rendi.material.color = origColor;
                myText.text = "涡轮";
            }
        }
        me.localScale = Vector3.up + Vector3.forward + Vector3.right * GameManager.Instance.getTurboPercent();
    }

    private void ModBar()
    {
        if (UpgradeManager.Instance.getCurrentMod() < 1)
        {
            rendi.enabled = false;
            return;
        }

        // A floor of 0.01 keeps a zero or negative percent from collapsing the bar to zero width.
        float value = 0.01f;
        if (UpgradeManager.Instance != null && UpgradeManager.Instance.getCurrentModPercent() > 0)
        {
            value = UpgradeManager.Instance.getCurrentModPercent();
        }

        Vector3 desired = Vector3.up + Vector3.forward + Vector3.right * value;
        me.localScale = desired;
        // When the percent is full, the bar is hidden and shrunk back to 0.01 instead of staying
        // at full width.
        if (UpgradeManager.Instance.getCurrentModPercent() >= 1f)
        {
            rendi.enabled = false;
            me.localScale = Vector3.up + Vector3.forward + Vector3.right * 0.01f;
        }
        else
        {
            rendi.enabled = true;
        }
            
    }

    private void XpBar()
    {
        // The XP bar is twice as tall and up to 3 units wide; a relative percent of 0.4 gives a
        // scale of (1.2, 2, 1).
        me.localScale = 2*Vector3.up + Vector3.forward + 3*Vector3.right * GameManager.Instance.getRelativeXpPercent();

        if (myText != null)
        {
            myText.text = GameManager.Instance.strXp();
        }
    }

    private void XpAnim()
    {
        // The width is three times the product of two percents, so 0.5 and 0.5 give x = 0.75.
        me.localScale = 2*Vector3.up + Vector3.forward + 3*Vector3.right*GameManager.Instance.getXpPercent()*GameManager.Instance.getXpAnimPercent();
    }
}
