/*
 * Cycles a renderer's main texture through m_Textures every flickerRate seconds and can also swing
 * the texture offset along a sine wave. Lista picks the next texture on the timer, and Update
 * applies the current texture and the offset every frame.
 */
using UnityEngine;

public class TextureAnimator : MonoBehaviour
{

    public Renderer m_Renderer;
    public Texture[] m_Textures;
    private int i = 0;
    public float flickerRate = 0.09f;
    private float nextFlicker;

    private Texture currentTexture;
    public float translationSpeed = 20f;
    private float offsetX = 0f;
    private float offsetY = 0f;
    [Space(10)]
    [Header("Extrat")]
    public bool animateXTranslation = false;
    public bool animateYTranslation = false;

    void Start()
    {

        if (m_Renderer == null && GetComponent<Renderer>() != null)
        {
            m_Renderer = GetComponent<Renderer>();
        }
    }

    void Update()
    {
        if (Time.time > nextFlicker)
        {
            Lista();
            nextFlicker = Time.time + flickerRate;
        }

        m_Renderer.material.mainTexture = currentTexture;
        // Both axes use the same sine, so with both enabled the texture moves diagonally between
        // -0.5 and 0.5. The default translationSpeed of 20 gives a period of about 0.31 s.
        if (animateXTranslation || animateYTranslation)
        {
            if (animateXTranslation)
            {
                offsetX = 0.5f * Mathf.Sin(Time.time * translationSpeed);
            }
            if (animateYTranslation)
            {
                offsetY = 0.5f * Mathf.Sin(Time.time * translationSpeed);
            }
        }
        else
        {
            // Offsets reset only when neither axis is animated. With one axis on, the other keeps
            // its last value.
            offsetX = 0;
            offsetY = 0;
        }

        m_Renderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);

    }

    void Lista()
    {
        i++;
        if (i >= m_Textures.Length || i < 0)
        {
            i = 0;
        }
        // A null entry is skipped while the index still advances, so the previous texture stays up
        // for that step.
        if (m_Textures == null || m_Textures.Length < 1 || m_Textures[i] == null)
        {
            return;
        }
        currentTexture = m_Textures[i];
    }
}
