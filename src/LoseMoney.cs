/*
 * Declares a prefab field and two private references but no methods.
 */
using UnityEngine;

public class LoseMoney : MonoBehaviour
{
    public GameObject seteliPartikkeli;
    GameObject setelit;
    ParticleSystem particles;
}
