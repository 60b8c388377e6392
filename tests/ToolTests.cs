// The helpers and tools that no job reaches (README: placed in no scene), each in an empty scene:
// DigMetods, CameraViewScale, RecordScreen, ExsampleMesh and AvtomaticTranslate.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class ToolTests
{
    /// <summary>
    /// An empty component used only to run the DigMetods coroutine, since StartCoroutine needs a
    /// MonoBehaviour to run on.
    /// </summary>
    class Runner : MonoBehaviour { }

    [Fact]
    public void DigMetods_TheTurnsSignHoldsOnEitherSide_TheTimeScaleReachesItsTarget()
    {
        // A quarter turn the same way gives the same sign whichever way the new direction points.
        Assert.Equal(90f, DigMetods.AngleDifferenceVectors(new Vector2(0, -1), new Vector2(1, 0)), 3);
        // Both vectors turned half a circle still give +90.
        Assert.Equal(90f, DigMetods.AngleDifferenceVectors(new Vector2(0, 1), new Vector2(-1, 0)), 3);
        // The Vector3 overload gives the same result for directions in the XZ plane.
        Assert.Equal(90f, DigMetods.AngleDifferenceVectors(new Vector3(0, 0, -1), new Vector3(1, 0, 0)), 3);

        Harness.Empty();
        Runner runner = new GameObject("Runner").AddComponent<Runner>();
        Harness.Wait(0.02f);
        runner.StartCoroutine(DigMetods.CorontineChangeTimeScale(1f, 0.5f));
        Harness.Wait(1.5f);
        // The 1.5-second wait lets the change finish, so the exact target 0.5 is expected.
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void CameraViewScale_ANarrowScreenKeepsItsSizeAndShowsTheViewAcrossItsMiddle()
    {
        Harness.Empty();
        // 1024 / 768 ≈ 1.33 is narrower than 1.6, and the finally block puts back 1280x720 for the
        // tests that follow.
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
            // The view keeps the full 1024-pixel width; only its height is trimmed.
            Assert.Equal(1024f, view.pixelRect.width, 2);
        }
        finally
        {
            Screen.SetResolution(1280, 720, true);
        }
    }

    [Fact]
    public void RecordScreen_RecordsAtItsFpsNotEveryFrame()
    {
        Harness.Empty();
        string folder = Directory.CreateTempSubdirectory().FullName;
        RecordScreen recorder = new GameObject("Recorder").AddComponent<RecordScreen>();
        // Frames are written under a temporary folder with "frame" as the name prefix, and the
        // folder and its files are deleted at the end.
        recorder.fileName = Path.Combine(folder, "frame");
        // The first r starts recording and the second, about one second later, stops it.
        Commands.Key("r");
        Harness.Wait(1);
        Commands.Key("r");
        // 24 a second at most, from 50 frames a second.
        Assert.InRange(recorder.capturedFrame, 12, 25);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void ExsampleMesh_DestroysTheMeshItReplaces()
    {
        Harness.Empty();
        ExsampleMesh example = new GameObject("Mesh").AddComponent<ExsampleMesh>();
        // Three vertices and one triangle are enough to build a mesh.
        example.newVertices = new Vector3[3];
        example.newTriangles = new[] { 0, 1, 2 };
        Harness.Wait(0.04f);
        Mesh previous = example.GetComponent<MeshFilter>().mesh;
        Harness.Wait(0.04f);
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
        // see, so the comparison itself is asserted.
        Assert.True(previous == null);
        Assert.True(example.GetComponent<MeshFilter>().mesh != null);
    }

    /// <summary>
    /// Adds a text label as a child of the prefab so the tool finds it there, and returns it so the
    /// test can change it later.
    /// </summary>
    static I_GUI_Text Label(GameObject prefab, string text)
    {
        I_GUI_Text label = new GameObject(text).AddComponent<I_GUI_Text>();
        label.transform.parent = prefab.transform;
        label.text = text;
        return label;
    }

    [Fact]
    public void AvtomaticTranslate_TheFirstNewWordGetsId0_FixSizeSavesSizesPastADeletedLabel()
    {
        Harness.Empty();
        AvtomaticTranslate tool = new GameObject("Translate").AddComponent<AvtomaticTranslate>();
        for (int n = 0; n < 8; n++)
        {
            // GetUninitializedObject builds the entry without running any constructor, so Texts
            // must be set by hand before the tool uses it.
            var language = (ElementTranslate)RuntimeHelpers.GetUninitializedObject(typeof(ElementTranslate));
            language.Texts = new List<Text>();
            tool.languages.Add(language);
        }
        GameObject prefab = new GameObject("Menu");
        Label(prefab, "Старт");
        I_GUI_Text exit = Label(prefab, "Выход");
        tool.prefabsToTranslate = new[] { prefab };
        tool.SearchForNewWords();
        tool.ApplyNewWords();
        // A second ApplyNewWords must not add the words again, so the ids stay 0 and 1.
        tool.ApplyNewWords();
        Assert.Equal(new[] { 0, 1 }, tool.GUIDictionary.ConvertAll(c => c.id));

        // With the first entry's component cleared, as after its label is deleted, FixSize must
        // still reach the second entry and save exit's size 30 into the first language.
        tool.GUIDictionary[0].component = null;
        exit.sizeFront = 30;
        tool.FixSize();
        Assert.Equal(30f, tool.languages[0].Texts[1].Informations[0].size);
    }
}
