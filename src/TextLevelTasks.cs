/*
 * Holds a TextMesh reference and a private string but has no methods, so it does nothing at
 * runtime.
 */
using UnityEngine;

public class TextLevelTasks : MonoBehaviour
{

    public TextMesh myText;
    private string teksti = "";
}
