using UnityEngine;

public class LightSettingDebug : MonoBehaviour
{
    public Light[] lights;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Reads the CarLights preference every frame, so every listed light follows a change right
        // away.
        if (lights != null && lights.Length>0)
        {
            foreach (var lighti in lights)
            {
                lighti.enabled = PlayerPrefsX.GetBool("CarLights");
            }
        }
        

    }
}
