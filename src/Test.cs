/*
 * Loads the inspector points into the road and rebuilds it at start, and polls the button
 * component each frame and from the context menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class Test : MonoBehaviour
{
    public Vector3[] points;
    public Road road;
    void Start()
    {
        road.points.Clear();
        road.points.AddRange(points);
        road.Refresh();
    }
    void Update()
    {
        GetComponent<I_GUI_Button>().isClickButton();
    }
    [ContextMenu("rer")]
    void ClickButton()
    {
        GetComponent<I_GUI_Button>().isClickButton();
    }
}
