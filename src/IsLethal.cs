/*
 * Declares three private settings and no methods, so the component has no behaviour of its own.
 */
using UnityEngine;

public class IsLethal : MonoBehaviour {

    private bool nonLethal;
    private int bagLimit = 1;
    private float randomPercent = 0.5f;
}
