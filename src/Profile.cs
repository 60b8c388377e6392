using UnityEngine;
using System.Collections;

/// <summary>
/// The player's saved profile. Every value lives in PlayerPrefs, so it survives a restart.
/// </summary>
public static class Profile
{
    const string keyDonateMoney = "donate money";
    const string keyLevelProgress = "level progress";

    public static int donateMoney
    {
        get
        {
            return PlayerPrefs.GetInt(keyDonateMoney, 0);
        }
        set
        {
            PlayerPrefs.SetInt(keyDonateMoney, value);
        }
    }

    /// <summary>
    /// Build index of the scene after the last level won for the first time.
    /// </summary>
    public static int levelProgress
    {
        get
        {
            return PlayerPrefs.GetInt(keyLevelProgress, 0);
        }
        set
        {
            PlayerPrefs.SetInt(keyLevelProgress, value);
        }
    }

    /// <summary>
    /// Adds amount to donateMoney step by step over the given real-time seconds, so it also runs
    /// while the game is paused. Only the part added so far is applied each frame, so other
    /// changes to the balance meanwhile are kept.
    /// </summary>
    public static IEnumerator ProgrammChangeDonateMoney(int amount, float seconds)
    {
        float timeStart = Time.realtimeSinceStartup;
        int added = 0;
        float mix = 0;
        while (mix < 1)
        {
            yield return null;
            mix = Mathf.Clamp01((Time.realtimeSinceStartup - timeStart) / seconds);
            int mustBeAdded = (int)(amount * mix);
            donateMoney += mustBeAdded - added;
            added = mustBeAdded;
        }
    }

    #region Content the player has already met
    public static bool TestOpenContentMonster(int id)
    {
        return PlayerPrefs.GetInt("monster " + id + " met", 0) == 1;
    }

    public static bool TestOpenContentTowers(int id)
    {
        return PlayerPrefs.GetInt("tower " + id + " met", 0) == 1;
    }

    public static bool TestOpenContentSpells(int id)
    {
        return PlayerPrefs.GetInt("spell " + id + " met", 0) == 1;
    }

    public static void SetNewOpenContentMonster(int id)
    {
        PlayerPrefs.SetInt("monster " + id + " met", 1);
    }

    public static void SetNewOpenContentTower(int id)
    {
        PlayerPrefs.SetInt("tower " + id + " met", 1);
    }

    public static void SetNewOpenContentSpell(int id)
    {
        PlayerPrefs.SetInt("spell " + id + " met", 1);
    }
    #endregion
}
