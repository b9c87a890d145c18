/*
 * Declares an empty MonoBehaviour component that holds no fields and defines no methods.
 */
using UnityEngine;

public class GameCenterManager : MonoBehaviour {
}
