// Stand-in for the postVHSPro camera effect (CRT lines, tape noise, bleed). Nothing is drawn; it
// holds the values the scripts set and read back.
using UnityEngine;

public class postVHSPro : MonoBehaviour
{
    public float screenLinesNum = 240f;
    public bool tapeNoiseOn;
    public float tapeNoiseAmount = 0.64f;
    public bool signalTweakOn;
    public bool signalNoiseOn;
    public bool bleedOn;
}
