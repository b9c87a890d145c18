/*
 * Keeps a renderer hidden until the first frame a chase is running, then shows it and stops
 * checking, so later chase state no longer hides it.
 */
using UnityEngine;

public class Hider : MonoBehaviour {

    public Renderer rendi;

    private bool isDone;
	
    void Start()
    {
        isDone = false;
    }

	void Update () {

        if (!rendi || isDone)
        {
            return;
        }

        if (GameManager.Instance.getChaseStatus())
        {
            rendi.enabled = true;
            isDone = true;
        }
        else
        {
            rendi.enabled = false;
        }
	
	}
}
