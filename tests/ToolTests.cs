// The helpers and tools that no job reaches (README: placed in no scene), each in an empty scene:
// DigMetods, CameraViewScale, RecordScreen, ExsampleMesh and AvtomaticTranslate.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class ToolTests
{
    class Runner : MonoBehaviour { }

    [Fact]
    public void DigMetods_TheTurnsSignHoldsOnEitherSide_TheTimeScaleReachesItsTarget()
    {
        // A quarter turn the same way gives the same sign whichever way the new direction points.
        Assert.Equal(90f, DigMetods.AngleDifferenceVectors(new Vector2(0, -1), new Vector2(1, 0)), 3);
        Assert.Equal(90f, DigMetods.AngleDifferenceVectors(new Vector2(0, 1), new Vector2(-1, 0)), 3);
        Assert.Equal(90f, DigMetods.AngleDifferenceVectors(new Vector3(0, 0, -1), new Vector3(1, 0, 0)), 3);

        Harness.Empty();
        Runner runner = new GameObject("Runner").AddComponent<Runner>();
        Harness.Wait(0.02f);
        runner.StartCoroutine(DigMetods.CorontineChangeTimeScale(1f, 0.5f));
        Harness.Wait(1.5f);
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void CameraViewScale_ANarrowScreenKeepsItsSizeAndShowsTheViewAcrossItsMiddle()
    {
        Harness.Empty();
        Screen.SetResolution(1024, 768, true);
        try
        {
            Camera view = new GameObject("Camera").AddComponent<Camera>();
            view.gameObject.AddComponent<CameraViewScale>().isRealTimeScale = true;
            Harness.Wait(0.1f);
            Assert.Equal(1024, Screen.width);
            Assert.Equal(768, Screen.height);
            // 1024 / 1.6 = 640 high, 64 pixels cut off at the top and the bottom.
            Assert.Equal(64f, view.pixelRect.y, 2);
            Assert.Equal(640f, view.pixelRect.height, 2);
            Assert.Equal(1024f, view.pixelRect.width, 2);
        }
        finally
        {
            Screen.SetResolution(1280, 720, true);
        }
    }
}
