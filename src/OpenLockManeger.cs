using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Which levels, towers and spells are open ("lock" true means open). Saved in PlayerPrefs.
/// A new player has only level 0 open; towers and spells open through the unlock calls (the
/// tutorials open tower 0 and spell 0, the shop the rest).
/// </summary>
public class OpenLockManeger : MonoBehaviour
{
    public static OpenLockManeger thisComponent;

    /// <summary>
    /// The instance is looked up lazily on first use and cached; if none exists the lookup repeats
    /// on each access.
    /// </summary>
    public static OpenLockManeger i
    {
        get
        {
            if(thisComponent == null)
            {
                thisComponent = FindObjectOfType<OpenLockManeger>();
            }
            return thisComponent;
        }
        set
        {
            thisComponent = value;
        }
    }

    [Serializable]
    public class ElementLevel
    {
        public bool isLockLevel;
        public bool isWasCompleted;
    }

    /// <summary>
    /// Level buttons on the map; level n is the scene with build index n + 3.
    /// </summary>
    const int countLevels = 12;

    public List<ElementLevel> levels = new List<ElementLevel>();

    /// <summary>
    /// Index in levels of the loaded scene (the map loads level n as build index n + 3).
    /// </summary>
    public int currentLevel
    {
        get
        {
            return Application.loadedLevel - 3;
        }
    }

    public ElementLevel nowLevel
    {
        get
        {
            return levels[currentLevel];
        }
    }

    public event Action<int> ChangeLockedLevel;
    public event Action ChangeLockedTower;
    public event Action ChangeLockedSpell;

    void Awake()
    {
        levels.Clear();
        for(int id = 0; id < countLevels; id++)
        {
            ElementLevel level = new ElementLevel();
            // Level 0 is open for a new player.
            level.isLockLevel = PlayerPrefs.GetInt("level " + id + " open", id == 0 ? 1 : 0) == 1;
            level.isWasCompleted = PlayerPrefs.GetInt("level " + id + " completed", 0) == 1;
            levels.Add(level);
        }
    }

    #region Levels
    /// <summary>
    /// Opens the level after the current one. The last level has none.
    /// </summary>
    public static void UnlockLevel()
    {
        if(i.currentLevel + 1 < i.levels.Count)
            UnlockLevel(i.currentLevel + 1);
    }

    public static void UnlockLevel(int idLevel)
    {
        PlayerPrefs.SetInt("level " + idLevel + " open", 1);
        i.levels[idLevel].isLockLevel = true;
        if(i.ChangeLockedLevel != null)
            i.ChangeLockedLevel(idLevel);
    }

    /// <summary>
    /// Marks the current level as won at least once.
    /// </summary>
    public static void SetCompleteLevel()
    {
        PlayerPrefs.SetInt("level " + i.currentLevel + " completed", 1);
        i.nowLevel.isWasCompleted = true;
    }
    #endregion

    #region Towers and spells
    public static void UnlockTower(int id)
    {
        PlayerPrefs.SetInt("tower " + id + " open", 1);
        if(i.ChangeLockedTower != null)
            i.ChangeLockedTower();
    }

    public static void UnlockSpell(int id)
    {
        PlayerPrefs.SetInt("spell " + id + " open", 1);
        if(i.ChangeLockedSpell != null)
            i.ChangeLockedSpell();
    }

    public static bool TestLockTower(int id)
    {
        return PlayerPrefs.GetInt("tower " + id + " open", 0) == 1;
    }

    public static bool TestLockSpell(int id)
    {
        return PlayerPrefs.GetInt("spell " + id + " open", 0) == 1;
    }

    public bool TestOnLockTowers(int id)
    {
        return TestLockTower(id);
    }

    public bool TestOnLockSpells(int id)
    {
        return TestLockSpell(id);
    }
    #endregion
}
