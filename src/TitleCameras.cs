/*
 * On the title screen, moves a camera to a random preset viewpoint at once and then every 20
 * seconds. SeuraavaKamera steps through the same presets in order and wraps to the first.
 */
using UnityEngine;

public class TitleCameras : MonoBehaviour
{

    public Camera myCam;
    public Transform[] kuvakulmat;
    private int kamera = 0;

    // Use this for initialization
    void Start()
    {
        if (kuvakulmat != null && kuvakulmat.Length > 0)
        {
            // Only scheduled when at least one viewpoint exists, which keeps the Random.Range
            // index below valid.
            InvokeRepeating("RandomKamera", 0, 20);
        }
    }

    void RandomKamera()
    {
        // The upper bound is exclusive, so any of the viewpoints can be picked, including the
        // current one again.
        kamera = Random.Range(0, kuvakulmat.Length);
        myCam.transform.position = kuvakulmat[kamera].position;
        myCam.transform.rotation = kuvakulmat[kamera].rotation;
    }

    void SeuraavaKamera()
    {
        kamera++;
        if (kamera >= kuvakulmat.Length)
        {
            kamera = 0;
        }
        myCam.transform.position = kuvakulmat[kamera].position;
        myCam.transform.rotation = kuvakulmat[kamera].rotation;
    }
}
