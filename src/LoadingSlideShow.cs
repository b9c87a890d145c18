/*
 * Cycles through slides, showing one every delay seconds with an (n/total) counter. After the last
 * slide it starts a colour-blinking skip hint, then either loops or clicks the assigned button and
 * stops.
 */
using UnityEngine;

public class LoadingSlideShow : MonoBehaviour
{
    public TextMesh myText;
    public GameObject[] slides;
    int current = 0;
    public float delay = 2f;

    public ButtonScriptCS nappi;
    public bool loop = true;

    public TextMesh guideText;
    string cacheLang="TAP HERE TO SKIP";
    string cacheCol = "#F2093EFF";
    bool blinkCol = false;

    private string[] m_Colors = {
        "#2BC5FFFF",
        "#F2093EFF",
        "#E7FF00FF"
    };

    private float flickerRate = .075f;
    private float nextFlicker;

    private int i = 0;
    void Awake()
    {
        blinkCol = false;
        cacheLang = LocalizationManager.Instance.getTranslation("lang_tapHereToSkip");
        current = 0;
        AllSlides(false);
    }
    // Use this for initialization
    void Start()
    {
        InvokeRepeating("NextSlide", 0, delay);
    }

    // Update is called once per frame
    void Update()
    {
        // Blinking starts only after the first full pass. The colour changes every flickerRate
        // seconds, but the text is rebuilt every frame.
        if(blinkCol && guideText)
        {
            if (Time.time > nextFlicker)
            {
                Lista();
                nextFlicker = Time.time + flickerRate;
              
            }
            guideText.text = "<color=" + cacheCol + ">" + cacheLang + "</color>";
        }
    }

    void Lista()
    {
        i++;
        // Steps through the three colours in order, wrapping to 0; because i starts at 0, the
        // first pick is the second colour.
        if (i >= m_Colors.Length || i<0) { i = 0; }
        if (m_Colors != null && m_Colors.Length > 0 && m_Colors[i] != null)
        {
            cacheCol = m_Colors[i];
        }
    }

    void NextSlide()
    {
        if (myText)
        {
            myText.text = "";
        }
        AllSlides(false);
        // With three slides, the calls show 1/3, 2/3 and 3/3, and the fourth call lands here and
        // wraps back to the first slide.
        if (current >= slides.Length)
        {
            current = 0;
            blinkCol = true;
            if (!loop)
            {
                Onwards();
                CancelInvoke();
                return;
            }

        }

        int slideNumber = current + 1;

        slides[current].SetActive(true);
        current++;
        if (myText)
        {
            myText.text = "(" + slideNumber + "/" + slides.Length + ")";
        }


    }

    void Onwards()
    {
        if (nappi)
        {
            // A non-looping show ends by clicking the button with argument 1.
            nappi.Click(1);
        }
        else
        {
            MyDebug.Log("Button missing");
        }

    }

    void AllSlides(bool status)
    {
        for (int i = 0; i < slides.Length; i++)
        {
            slides[i].SetActive(status);
        }
    }

    public int getCurrentSlide()
    {
        return current;
    }
}
