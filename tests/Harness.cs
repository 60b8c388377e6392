// Drives the host's scenes as a user does: start, wait, click what the screen shows, read the log.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
    /// <summary>Starts the game from the intro; PlayerPrefs in memory, or in the given file.</summary>
    public static void Start(string prefsFile = null)
    {
        // A new process starts with no music player kept from before; the tests share one process.
        MusicPlayer.gameContainsPrefab = false;
        Player.output = delegate { };
        Scenes.Start(prefsFile);
    }

    /// <summary>An empty scene, for the GUI pieces that a test puts together itself.</summary>
    public static void Empty()
    {
        Player.output = delegate { };
        Player.Start(delegate { }, 1, null);
    }

    public static void Wait(float seconds) { Commands.Wait(seconds); }

    public static string Screen()
    {
        var text = new StringWriter();
        Commands.Screen(text);
        return text.ToString();
    }

    /// <summary>The last frame's draw whose texture or text is that name.</summary>
    public static GUIFrame.Item Find(string name)
    {
        return GUIFrame.LastFrame.LastOrDefault(i => i.texture == name || i.text == name);
    }

    public static void Click(string name)
    {
        GUIFrame.Item item = Find(name);
        Assert.True(item != null, name + " is not on the screen:\n" + Screen());
        Commands.Click(item.rect.center.x, item.rect.center.y);
    }

    /// <summary>Clicks what the screen shows by that name, then waits.</summary>
    public static void Step(string name, float wait = 0.6f)
    {
        Click(name);
        Wait(wait);
    }

    /// <summary>From the start as a player gets there: intro, main menu, Play, the loading window, the map.</summary>
    public static void ToMap(string prefsFile = null)
    {
        Start(prefsFile);
        Wait(3);
        Click("Play");
        Wait(6);
        Assert.Equal(2, Application.loadedLevel);
    }

    /// <summary>On the map, level n chosen and confirmed.</summary>
    public static void ToLevel(int number, string prefsFile = null)
    {
        ToMap(prefsFile);
        Step(number.ToString());
        Step("Play");
        Wait(6);
        Assert.Equal(number + 2, Application.loadedLevel);
    }

    /// <summary>The training skipped (it opens tower 0).</summary>
    public static void SkipTraining()
    {
        Step("TrainingSkip", 0.1f);
        Step("TrainingOk");
    }

    // A pad's menu element: the drawn one with a size (a closed menu leaves its choices at 0x0).
    public static void Choose(string name, float wait = 0.3f)
    {
        GUIFrame.Item item = GUIFrame.LastFrame.LastOrDefault(i => i.texture == name && i.rect.width > 0);
        Assert.True(item != null, name + " is not on the screen:\n" + Screen());
        Commands.Click(item.rect.center.x, item.rect.center.y);
        Wait(wait);
    }

    /// <summary>Screen point of a scene object, as `screen` lists it.</summary>
    public static Vector2 ObjectAt(string name)
    {
        string line = Screen().Split('\n').FirstOrDefault(l => l.StartsWith("object " + name + " at "));
        Assert.True(line != null, name + " is not seen:\n" + Screen());
        string[] words = line.Trim().Split(' ');
        return new Vector2(float.Parse(words[words.Length - 2], CultureInfo.InvariantCulture), float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture));
    }

    public static void ClickObject(string name, float wait = 0.5f)
    {
        Vector2 point = ObjectAt(name);
        Commands.Click(point.x, point.y);
        Wait(wait);
    }

    public static void Build(string pad, string tower)
    {
        ClickObject(pad);
        Choose(tower);
        Choose(tower + " chosen", 0.5f);
    }

    public static bool Logged(string line) { return Player.log.Any(l => l.Contains(line)); }

    public static void NoErrors() { Assert.True(Player.errors.Count == 0, string.Join("\n", Player.errors)); }
}
