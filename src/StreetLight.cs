/*
 * Handles an optional street light: Awake removes this component from its object with
 * Destroy(this). Start and Update hold the light behaviour. Start keeps about one object in five,
 * and when the "CarLights" setting is on in certain levels it parents a light prefab under the
 * object. Update then hides the object once its Breakable root reports broken.
 */
using UnityEngine;

public class StreetLight : MonoBehaviour
{
    public Breakable myRoot;
    public GameObject lightPrefab;
    private float percent = 0.2f;

    void Awake()
    {
        Destroy(this);
    }

    void Start()
    {
        // Random.value lies in [0, 1], so with percent 0.2 roughly 80% of objects are deactivated.
        if (Random.value > percent)
        {
            gameObject.SetActive(false);
        }

        if (PlayerPrefsX.GetBool("CarLights"))
        {
            // The light prefab is only added in these four levels.
            if (MySceneLoader.loadedLevelName() == "winter" || MySceneLoader.loadedLevelName() == "dtroit"
                || MySceneLoader.loadedLevelName() == "vegas" || MySceneLoader.loadedLevelName() == "testailu")
            {
                if (lightPrefab != null)
                {
                    GameObject lights = Instantiate(lightPrefab, transform.position, transform.rotation);
                    lights.transform.parent = transform;
                }
            }
        }
    }

    void Update()
    {
        // The activeSelf check keeps SetActive(false) from being called again every frame.
        if (myRoot != null && myRoot.isBroken() && gameObject.activeSelf)
        {
            gameObject.SetActive(false); // every missing lightbulb will also vanish
        }
    }
}
