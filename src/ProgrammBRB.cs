/*
 * Survives a scene change to unlock levels one at a time on the level map. Start records the
 * current level and loads scene 2. Once loaded, the map is disabled and refreshed, then levels
 * from the recorded one up to levelCount minus 4 unlock 0.4 s apart. After that the object
 * destroys itself, which re-enables the map.
 */
using UnityEngine;
using System.Collections;

public class ProgrammBRB : MonoBehaviour
{
    public GUILevelMap componentLevelMap;
    int indexLevelNow;

    // Use this for initialization
    void Start()
    {
        indexLevelNow = OpenLockManeger.i.currentLevel;
        DontDestroyOnLoad(gameObject);
        LevelLoader.i.StartLoadLevel(2);
    }

    IEnumerator ProgrammCompleteAllLevels()
    {
        yield return StartCoroutine(RealTime.WaintRealTime(LevelLoader.i.whiteTexture.GuiAnimation.timeAnimation));
        int i;
        for (i = indexLevelNow; i < Application.levelCount - 3; i++)
        {
            OpenLockManeger.UnlockLevel(i);
            yield return StartCoroutine(RealTime.WaintRealTime(0.4f));
        }

        Destroy(gameObject);
    }

    void OnLevelWasLoaded(int level)
    {
        componentLevelMap = FindObjectOfType<GUILevelMap>();
        componentLevelMap.enabled = false;
        componentLevelMap.Start();
        StartCoroutine(ProgrammCompleteAllLevels());
    }

    void OnDestroy()
    {
        componentLevelMap.enabled = true;
    }



}
