using UnityEngine;


[ExecuteInEditMode]
public class CameraViewScale : MonoBehaviour
{
    public bool isRealTimeScale;
    public Vector2 scaleProportion = new Vector2(1.6f, 1);
    public Rect resultRect;
    public Rect _oldRect;
    public float nowPropotion;

    // Use this for initialization
    void Start()
    {
        CalculateScale();
    }

    // Update is called once per frame
    void Update()
    {
        if (isRealTimeScale)
        {
            CalculateScale();
        }
    }

    void CalculateScale()
    {
        // Without a camera the view is left unchanged.
        if (camera == null)
        {
            return;
        }
        Rect currentrect = _oldRect = new Rect(0, 0, Screen.width, Screen.height);
        
        float HOut, WOut, XposOut;
        float YposOut = 0;
        // On screens wider than scaleProportion.x the full height is kept and the sides are cut
        // off, e.g. 1920x1080 gives 1728x1080 at x 96.
        if (currentrect.width / currentrect.height >= scaleProportion.x)
        {
            HOut = currentrect.height;
            WOut = currentrect.height * scaleProportion.x;
        }
        else
        {
            // On narrower screens the full width is kept and the top and bottom are cut off, e.g.
            // 1024x768 gives 1024x640 at y 64.
            HOut = currentrect.width / scaleProportion.x;
            WOut = currentrect.width;
        }
        // Screen.width / 2 is integer division, so on odd sizes the half pixel is dropped.
        XposOut = Screen.width / 2 - WOut / 2f;
        
        YposOut = Screen.height / 2 - HOut / 2f;
        Rect outOfRect = new Rect(XposOut, YposOut, WOut, HOut);
        camera.pixelRect = resultRect = outOfRect;
        Screen.SetResolution((int)currentrect.width, (int)currentrect.height, true);
    }

}
