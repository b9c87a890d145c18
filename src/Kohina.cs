/*
 * Scrolls the main texture offset of this renderer on every slowness-th frame, either jumping to
 * random offsets or stepping steadily. The lock flags keep x or y from changing.
 */
using UnityEngine;

public class Kohina : MonoBehaviour {

    private Renderer rend;
    private int index;
    public bool horizontalLock;
    public bool verticalLock;
    public float slowness = 1f;
    public float step = 100f;
    public bool random = true;

    private float x;
    private float y;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        index++;
        // Index wraps modulo slowness, so with slowness 3 it runs 1, 2, 0 and updates every third
        // frame; with 1 it updates every frame.
        index = (int)(index % slowness);

        if (index == 0)
        {
            if (random)
            {
                if (!horizontalLock)
                {
                    // Random offsets are scaled by the seconds since startup, so their range grows
                    // over time; at 10 s with step 100 they span ±1000.
                    x = Random.Range(-step, step)*Time.realtimeSinceStartup;
                }
                if (!verticalLock)
                {
                    y = Random.Range(-step, step) * Time.realtimeSinceStartup;
                }
            }
            else
            {
                // The clamp writes back into step, so in steady mode it stays between 0.01 and
                // 0.99, and both unlocked offsets advance by it each update.
                step = Mathf.Clamp(step, 0.01f, 0.99f);
                if (!horizontalLock)
                {
                    x += step;
                }
                if (!verticalLock)
                {
                    y += step;
                }

            }

            rend.material.mainTextureOffset = new Vector2(x, y);
        }
    }
}
