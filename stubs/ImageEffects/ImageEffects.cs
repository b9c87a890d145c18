// Stand-in for UnityStandardAssets.ImageEffects: the camera effects the settings switch on and off.
// Nothing is drawn; they hold the values the scripts set.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class TiltShift : MonoBehaviour { }

    public class DepthOfField : MonoBehaviour
    {
        public Transform focalTransform;
    }

    public class Antialiasing : MonoBehaviour { }

    public class VignetteAndChromaticAberration : MonoBehaviour { }
}
