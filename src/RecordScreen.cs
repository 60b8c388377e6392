/*
 * Saves screenshots to numbered files. P takes one shot and R toggles recording, which captures
 * about fps frames per second while on. File names join fileName, a running counter and
 * file_format.
 */
using UnityEngine;

[AddComponentMenu("Others/RecordScreen")]
public class RecordScreen : MonoBehaviour
{
    public int fps = 24;
    public bool isRecording;
    public string fileName = "изображение ";
    public string file_format = "png";

    public int capturedFrame;
    public float lastFrameTime;

    void Start()
    {

    }

    void Update()
    {
        if(Input.GetKeyDown("p"))
        {
            ScreenShot();
        }
        if(Input.GetKeyDown("r"))
        {
            isRecording = !isRecording;
        }

        if (isRecording)
        {
            RecordImages();
        }

    }

    [ContextMenu("ScreenShot")]
    void ScreenShot()
    {
        // Single shots and recorded frames share this counter, so they take numbers from the same
        // sequence.
        Application.CaptureScreenshot(fileName + " " + capturedFrame + "." + file_format);
        capturedFrame++;
    }

    void RecordImages()
    {
        // A frame is captured once 1 / fps seconds have passed since the last one.
        if (lastFrameTime + 1f / fps <= Time.time)
        {
            Application.CaptureScreenshot(fileName + " " + capturedFrame + "." + file_format);
            capturedFrame++;
            lastFrameTime = Time.time;
        }
    }
}
