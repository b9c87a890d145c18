/*
 * In Awake, leaves the object unchanged once the IsGameCompleted key exists. Otherwise it can move
 * the object to moveTarget and, by default, deactivates it.
 */
using UnityEngine;

public class IsGameCompleted : MonoBehaviour {

    public bool move;
    public bool disable = true;
    public Vector3 moveTarget = Vector3.zero;

    void Awake()
    {
        // Only whether the key exists matters; its stored value is never read.
        if (PlayerPrefs.HasKey("IsGameCompleted"))
        {
            MyDebug.Log("Player has completed the game");
        }
        else
        {
            if (move)
            {
                transform.localPosition = moveTarget;
            }

            if (disable)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
