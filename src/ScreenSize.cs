/*
 * Sets the screen resolution from width, height and the full-screen flag on Awake or from the
 * context menu, and logs the screen size each time it changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScreenSize : MonoBehaviour 
{
    public int width = 1195;
    public int height = 673;
    public bool fuulScreen;
    public Vector2 lastScreenSize;

    void Awake ()
    {
        Screen.SetResolution(width,height,fuulScreen);
    }

	void Start () 
	{
	}
    
    [ContextMenu("ApplyScreenSize")]
    void ApplyScreenSize()
    {
        Screen.SetResolution(width, height, fuulScreen);
    }

    void Update () 
	{
        if (lastScreenSize != new Vector2(Screen.width, Screen.height))
        {
            Debug.Log("Screen.width=" + Screen.width + "Screen.height=" + Screen.height);
            lastScreenSize = new Vector2(Screen.width, Screen.height);
        }
	}
}
