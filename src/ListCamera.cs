/*
 * After other updates each frame, copies the menu camera Y from NaviManager onto this object while
 * that Y minus the starting Y is below keskikohta. X and Z keep their current values.
 */
using UnityEngine;

public class ListCamera : MonoBehaviour
{
    float keskikohta;

    Vector3 wantedPos = Vector3.zero;

    float startY = 101.6f;

    // Use this for initialization
    void Start()
    {
        wantedPos = transform.position;
        startY = transform.position.y;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (NaviManager.Instance != null)
        {

            wantedPos = transform.position;

            if (NaviManager.Instance.getMenuCameraY() - startY < keskikohta)
            {
                wantedPos.y = NaviManager.Instance.getMenuCameraY();
            }
            transform.position = wantedPos;
        }

    }
}
