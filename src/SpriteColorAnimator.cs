/*
 * Steps a SpriteRenderer through the m_Colors palette, one entry every flickerRate seconds. Update
 * advances the index through Lista when the timer runs out and writes the current colour to the
 * renderer every frame.
 */
using UnityEngine;

public class SpriteColorAnimator : MonoBehaviour
{

    public SpriteRenderer m_SpriteRenderer;
    public Color[] m_Colors;
    private int i = 0;
    public float flickerRate = 0.09f;
    private float nextFlicker;

    private Color fadeColor = Color.white;
    private float cacheAlpha = 1f;

    // Use this for initialization
    void Start()
    {

        // Falls back to a SpriteRenderer on this object when none is assigned in the Inspector.
        if (m_SpriteRenderer == null && GetComponent<SpriteRenderer>() != null)
        {
            m_SpriteRenderer = GetComponent<SpriteRenderer>();
        }
    }

    void Update()
    {
        if (Time.time > nextFlicker)
        {
            Lista();
            nextFlicker = Time.time + flickerRate;
        }

        m_SpriteRenderer.color = fadeColor;
    }

    void Lista()
    {
        // The index is advanced before it is read, so with three colours the order is 1, 2, 0, 1
        // and so on.
        i++;
        if (i >= m_Colors.Length || i < 0)
        {
            i = 0;
        }
        // With no colours, fadeColor keeps its last value, white at first.
        if (m_Colors == null || m_Colors.Length < 1)
        {
            return;
        }
        fadeColor = m_Colors[i];
    }

    void JustRandom()
    {
        // Random hue, saturation 0.7–1, value 0.9–1, alpha fixed at 1.
        fadeColor = UnityEngine.Random.ColorHSV(0f, 1f, 0.7f, 1f, 0.9f, 1, 1f, 1f);
    }

}
