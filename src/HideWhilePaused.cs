/*
 * Each frame, hides the renderer while GameManager reports a pause and shows it otherwise; without
 * a renderer or GameManager it leaves the renderer as it is.
 */
using UnityEngine;

public class HideWhilePaused : MonoBehaviour {
    
    public Renderer rendi;
	
	void Update ()
    {
        if (rendi != null && GameManager.Instance != null)
        {
            if (GameManager.Instance.getPauseStatus())
            {
                rendi.enabled = false;
            }
            else
            {
                rendi.enabled = true;
            }
        }
	}
}
