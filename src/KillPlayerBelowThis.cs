/*
 * Starting 4 s after Start, checks once a second whether the player is below this object's height
 * and, while the game is not over, kills the player.
 */
using UnityEngine;

public class KillPlayerBelowThis : MonoBehaviour {

    void Start()
    {
        // The check is invoked by method name, so renaming KillCheck needs this string changed
        // too.
        InvokeRepeating("KillCheck", 4, 1);
    }

    private void KillCheck()
    {
        if (GameManager.Instance != null && !GameManager.Instance.isGameOver())
        {
            if (GameManager.Instance.getPlayerCurrentPos().y < transform.position.y)
            {
                MyDebug.Log("Kill player because below destroyer plane");
                GameManager.Instance.KillPlayer();
            }
        }
    }
}
