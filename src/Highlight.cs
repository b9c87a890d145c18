using UnityEngine;

public class Highlight : MonoBehaviour {

    public Material highlightmat;

    private Material[] origMats;
    private Color[] origCols;
    public float duration = 1.0f;
    private Color lerpedColor = Color.yellow;

    private int i;
    private Component[] children;
    private int montako;
    public MoneySpawnpoint mySpawn;

    void Start()
    {
        children = GetComponentsInChildren(typeof(Renderer));
        // The arrays get one slot per child renderer, and i is reused as the fill index.
        i = children.Length;
        montako = i;
        origMats = new Material[montako];
        origCols = new Color[montako];

        // Store materials from children, can be multi-mesh
        i = 0;
        // origMats and origCols share the index i. Reset must skip the same renderers so the
        // indices still line up.
        foreach (Renderer rend in children)
        {
            Renderer _rend = rend.GetComponent<Renderer>();
            if (_rend == null)
            {
                continue;
            }
            
            origMats[i] = _rend.material;
            if (_rend.material.HasProperty("_Color"))
            {
                // Materials without _Color keep the default colour in origCols. Reset skips them
                // the same way.
                origCols[i] = _rend.material.color;
            }
            i++;
        }
    }

    void Update()
    {
        if (mySpawn.inUse())
        {
            HighlightMe();
        }
        else
        {
            Reset();
        }
    }

    private void HighlightMe()
    {
        // Gives a 0–1 value that rises and falls once per 2 × duration. For example, with duration
        // 1, time 1.5 gives 0.5 and time 1.75 gives 0.25.
        float resultado = Mathf.PingPong(Time.time, duration) / duration;
        lerpedColor = Color.Lerp(Color.yellow, Color.red, resultado);

        foreach (Renderer rend in children)
        {
            Renderer _rend = rend.GetComponent<Renderer>();
            if (_rend == null)
            {
                continue;
            }

            // Every child takes highlightmat while the spawn point is in use. Reset puts back the
            // stored materials. It is set and coloured as the shared material: reading material
            // back would make a new copy of it every frame.
            _rend.sharedMaterial = highlightmat;
            _rend.sharedMaterial.color = lerpedColor;
        }
    }

    private void Reset()
    {
        i = 0;
        foreach (Renderer rend in children)
        {
            Renderer _rend = rend.GetComponent<Renderer>();
            if (_rend == null)
            {
                continue;
            }

            _rend.material = origMats[i];
            if (_rend.material.HasProperty("_Color"))
            {
                _rend.material.color = origCols[i];
            }
            i++;
        }
    }
}
