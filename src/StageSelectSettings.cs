/*
 * On load, asks GameManager to recheck which maps are unlocked, if it exists.
 */
using UnityEngine;

public class StageSelectSettings : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.CheckMapUnlocks();
        }
    }
}
