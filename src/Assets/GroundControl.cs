/*
 * Puts this object's renderer on a named sorting layer and order, and each frame wraps a material
 * float back once it passes a threshold.
 */
using UnityEngine;

public class GroundControl : MonoBehaviour
{
    public string sortingLayer;
    public int idLayer;
    public Material m;

    void Awake()
    {
        // If no layer name matches, the renderer keeps its existing sorting settings.
        for(int i=0;i < SortingLayer.layers.Length; i++)
        {
            if (SortingLayer.layers[i].name == sortingLayer)
            {
                GetComponent<Renderer>().sortingLayerName = sortingLayer;
                GetComponent<Renderer>().sortingOrder = idLayer;
                break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // This only resets the value; nothing here increases it.
        if (m.GetFloat("_VerticalPosition") >= 0.05497)
            m.SetFloat("_VerticalPosition", -0.44258f);
    }
}
