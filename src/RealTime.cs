using UnityEngine;
using System.Collections;

public static class RealTime
{
    /// <summary>
    /// Waits in unscaled real time, so the wait also ends while Time.timeScale is 0. Run it through
    /// StartCoroutine.
    /// </summary>
    public static IEnumerator WaintRealTime(float seconds)
    {
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < startTime + seconds)
        {
            yield return null;
        }
    }
}
