/*
 * Each frame, shows the texture from stageTexture that matches the saved "SelectedLevel" index on
 * the renderer's material.
 */
using UnityEngine;

public class StageDependentTexture : MonoBehaviour
{
    public Texture2D[] stageTexture;
    public Renderer rendi;
    private bool challengeLevels = false;
    [SerializeField]
    private int i = 0;

    void Start()
    {
        if (!rendi)
        {
            rendi = gameObject.GetComponent<Renderer>();
        }
        Repaint();
    }

    void Update()
    {
        Repaint();
    }

    private void Repaint()
    {
        // The saved index is clamped into the array; for example, 7 with three textures gives
        // index 2, and -1 gives 0.
        i = PlayerPrefs.GetInt("SelectedLevel");
        if (i < 0)
        {
            i = 0;
        }
        else if (i > (stageTexture.Length - 1))
        {
            i = (stageTexture.Length - 1);
        }

        // Only assigns when the texture differs, so an unchanged level costs one comparison per
        // frame.
        if (rendi.material.mainTexture == stageTexture[i])
        {
            return;
        }

        rendi.material.mainTexture = stageTexture[i];
    }
}
