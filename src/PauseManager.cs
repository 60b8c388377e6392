using UnityEngine;

/// <summary>
/// Pause stops the game through Time.timeScale 0; GUI animations that use real time keep playing.
/// time is the game clock: it is Time.time, so it does not advance while the game is paused.
/// </summary>
public static class PauseManager
{
    private static bool isPaused;

    public static bool IsPaused
    {
        get { return isPaused; }
        set
        {
            isPaused = value;
            Time.timeScale = value ? 0 : 1;
        }
    }

    public static float time
    {
        get { return Time.time; }
    }
}
