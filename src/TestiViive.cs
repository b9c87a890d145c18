using System.Collections;
using UnityEngine;

public class TestiViive : MonoBehaviour
{

    void Awake()
    {
        Debug.Log("Poista tama..." + gameObject.name);
        // Freezes time for the first 2 seconds, counted in real time: scaled time stands still.
        Time.timeScale = 0;
        StartCoroutine(Aloita());
    }

    IEnumerator Aloita()
    {
        yield return new WaitForSecondsRealtime(2);
        Time.timeScale = 1;
    }
}
