/*
 * Shows a pointer toward the object named "safeZone" and a label with the whole-metre distance to
 * it, set offset units from this object along the direction home. Update either watches a toggle
 * input, when toggle is set, that flips the pointer on and off, or shows it only while a compass
 * button is held. While active, ManualUpdate eases the pointer toward its target, Rotate aims it
 * at home and the label is placed behind it. Hidden pointers are parked far below the scene.
 */
using UnityEngine;

public class CompassHome : MonoBehaviour {
    public bool activated = false;
    private Camera kamera;
    private Transform home;
    public GameObject obuHimaan;
    public GameObject tekstiHimaan;
    public GameObject pointMeHome;
    public GameObject distHome;
    private Vector3 suunta;
    private Vector3 indikaattorinPaikka;
    private Vector3 worldUp;
    private float dist;
    public bool toggle;
    public float offset = 20.0f;
    public float textOffset = 10.0f;

    void Awake() {
        Destroy(this);
    }

    void Start() {
        GameObject safeZone = GameObject.Find("safeZone");
        if (safeZone == null) {
            Debug.Log("no startingpoint found, deleting compass..");
            Destroy(this);
            return;
        }
        home = safeZone.transform;
        if (!kamera)
            kamera = Camera.main;
        // Parks the pointer 10000 units below the origin so it stays out of view until first
        // shown.
        pointMeHome.transform.position = Vector3.up * -10000.0f;
    }

    void Update() {
        if (GameManager.Instance.isGameOver()) {
            // Hides both objects on every frame while the game is over, before any input is read.
            ShutDown();
            return;
        }
        // Only recalculates while the compass is active.
        ManualUpdate();

        if (toggle) {
            Toggle();
            return;
        }

        if ((GamepadManager.Instance.KBCompass() || GamepadManager.Instance.Compass()) && !GameManager.Instance.isGameOver()) {
            Pressed();
        }
        else {
            UnPressed();
        }
    }

    private void Pressed() {
        // Returns while the button stays held, so this placement runs once per press and
        // ManualUpdate moves the pointer afterwards.
        if (activated) {
            return;
        }
        activated = true;
        pointMeHome.SetActive(activated);
        distHome.SetActive(activated);

        suunta = home.position - transform.position;

        // Whole metres: a gap of 30.7 gives 30 and the label "30m".
        dist = Mathf.Floor(suunta.magnitude);

        suunta = suunta.normalized * offset;

        indikaattorinPaikka = transform.position + suunta;

        pointMeHome.transform.position = indikaattorinPaikka;
        Rotate();
        // Must follow Rotate because it uses the pointer's new forward; the label sits textOffset
        // behind the pointer, on the side away from home.
        distHome.transform.position = pointMeHome.transform.position - pointMeHome.transform.forward * textOffset;
        distHome.GetComponent<TextMesh>().text = "" + dist + "m";
    }

    private void UnPressed() {
        if (!activated) {
            return;
        }
        activated = false;
        pointMeHome.SetActive(activated);
        distHome.SetActive(activated);
        pointMeHome.transform.position = Vector3.up * -10000.0f;
        distHome.transform.position = pointMeHome.transform.position - pointMeHome.transform.forward * textOffset;
        distHome.GetComponent<TextMesh>().text = "";
    }

    private void ShutDown() {
        pointMeHome.SetActive(false);
        distHome.SetActive(false);
    }

    private void Toggle() {
        if (GamepadManager.Instance.KBCompassToggle() || GamepadManager.Instance.CompassToggle()) {
            if (!GameManager.Instance.isGameOver()) {
                activated = !activated;
        
                pointMeHome.SetActive(activated);
                distHome.SetActive(activated);
                
                // Turns off the compass if it's already on:
                if (!activated) {
                    pointMeHome.transform.position = Vector3.up * -10000.0f;
                    distHome.transform.position = pointMeHome.transform.position - pointMeHome.transform.forward * textOffset;
                    distHome.GetComponent<TextMesh>().text = "";
                    return;
                }

                suunta = home.position - transform.position;

                dist = Mathf.Floor(suunta.magnitude);

                suunta = suunta.normalized * offset;

                indikaattorinPaikka = transform.position + suunta;

                pointMeHome.transform.position = indikaattorinPaikka;
                Rotate();
                distHome.transform.position = pointMeHome.transform.position - pointMeHome.transform.forward * textOffset;
                distHome.GetComponent<TextMesh>().text = "" + dist + "m";
            }
        }

        //Send info of the compass state to GameManager
        GameManager.Instance.Compass(activated);
        
    }

    private void Rotate() {
        if (!kamera)
            return;
        worldUp = kamera.transform.position - pointMeHome.transform.position;
        // Points the pointer's forward at home while turning its top toward the camera.
        pointMeHome.transform.LookAt(home, worldUp);
    }

    private void ManualUpdate() {
        if (!activated)
            return;

        suunta = home.position - transform.position;

        dist = Mathf.Floor(suunta.magnitude);

        suunta = suunta.normalized * offset;

        indikaattorinPaikka = transform.position + suunta;

        // When home reports itself visible, the pointer heads to home itself instead of the offset
        // point.
        if (home.gameObject.GetComponent<CurrentVisibility>() && home.gameObject.GetComponent<CurrentVisibility>().isVisible) {
            indikaattorinPaikka = home.position;
        }

        // Covers a share of the remaining gap each frame: at 60 fps 3/60 = 0.05, so 5%; a
        // deltaTime above 1/3 second makes it snap.
        pointMeHome.transform.position = Vector3.Lerp(pointMeHome.transform.position, indikaattorinPaikka, Time.deltaTime * 3.0f);
        Rotate();
        distHome.transform.position = pointMeHome.transform.position - pointMeHome.transform.forward * textOffset;
        distHome.GetComponent<TextMesh>().text = "" + dist + "m";
    }
}
