using UnityEngine;

public class TestiViive : MonoBehaviour
{

    void Awake()
    {
        Debug.Log("Poista tama..." + gameObject.name);
        // Freezes time for the first 2 seconds; Invoke uses scaled time.
        Time.timeScale = 0;
        Invoke("Aloita", 2);
    }

    void Aloita()
    {
        Time.timeScale = 1;
    }
}
