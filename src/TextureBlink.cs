/*
 * Blinks a renderer through a shuffled set of textures every 0.17 seconds. When UpgradeManager
 * reports that the next card is powerful, outside test levels, it switches to the powerfulItems
 * set at double scale. Start records the original scale and shuffles myTex once, and OnEnable
 * resets the timer so a blink happens on the first frame after enabling.
 */
using UnityEngine;

public class TextureBlink : MonoBehaviour
{

    public Renderer myRend;
    public Texture2D[] myTex;
    public Texture2D[] powerfulItems;
    private int i = 0;
    private float lastBlink = 0.4f;
    private float blinkRate = 0.17f;
    private Vector3 initScale = Vector3.one;

    // Use this for initialization
    void Start()
    {
        initScale = transform.localScale;
        Shuffle();
    }

    void OnEnable()
    {
        lastBlink = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Blinking needs at least two textures and a renderer.
        if (myTex == null || myTex.Length < 2 || myRend == null)
        {
            return;
        }
        if (Time.time > lastBlink)
        {
            Blink();
        }
    }

    void Blink()
    {
        i++;
        if (i >= myTex.Length)
        {
            i = 0;
        }
        myRend.material.mainTexture = myTex[i];

        if (!GameManager.Instance.isTestLevel() && UpgradeManager.Instance.getNextCardPowerStatus())
        {
            // The scale is set to an absolute 2 on every axis, not to twice initScale.
            transform.localScale = Vector3.one * 2;
            // The shared index is wrapped to the shorter powerful set. With two powerful textures
            // it alternates 1, 0, 1, which also restarts the normal sequence from there.
            if (i >= powerfulItems.Length) i = 0;
            myRend.material.mainTexture = powerfulItems[i];
        }
        else
        {
            // Restores the scale recorded in Start once the next card is no longer powerful.
            transform.localScale = initScale;
        }

        lastBlink = Time.time + blinkRate;
    }

    void Shuffle()
    {
        for (int i = 0; i < myTex.Length; i++)
        {
            Texture2D temp = myTex[i];
            int randomIndex = UnityEngine.Random.Range(i, myTex.Length);
            myTex[i] = myTex[randomIndex];
            myTex[randomIndex] = temp;
        }
    }
}
