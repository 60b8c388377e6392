// The user's commands, one a line: wait, click, drag, wheel, key, type, screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Turns each input line into a few frames of simulated input: a helper sets PlayerInput fields and
/// calls Player.Step, and click, drag and key also undo their change before returning.
/// </summary>
public static class Commands
{
    public static void Execute(string line, TextWriter output)
    {
        // Runs of spaces count as one, and a blank line does nothing. A missing argument makes
        // words[n] throw, which Program.cs prints as a "?" line.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait": Wait(Number(words[1])); break;
            case "click": Click(Number(words[1]), Number(words[2])); break;
            case "drag": Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4])); break;
            case "wheel": PlayerInput.wheel = Number(words[1]); Player.Step(); break;
            // The rest of the line, inner spaces kept, is the key name: "key  Left Shift" gives
            // "Left Shift". A bare "key" is too short for Substring(4) and throws.
            case "key": Key(line.Trim().Substring(4).Trim()); break;
            // Only leading spaces are cut, so trailing ones are typed: "type  a b " sets "a b ".
            // Like wheel, the field is not cleared here.
            case "type": PlayerInput.typed = line.TrimStart().Substring(4).TrimStart(); Player.Step(); break;
            case "screen": Screen(output); break;
            default: throw new ArgumentException("unknown command " + words[0]);
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames, never fewer than one: with a step of 0.02 s, "wait 0.1" runs 5
        // frames and "wait 0" still runs 1.
        for (int frames = Math.Max(1, (int)Math.Round(seconds / Player.step)); frames > 0; frames--) Player.Step();
    }

    // Screen points have their origin at the top left, as `screen` prints them.
    static void Point(float x, float y) { PlayerInput.mousePosition = new Vector3(x, UnityEngine.Screen.height - y, 0f); }

    /// <summary>
    /// Button down for one frame and up for the next, so the game sees both the press and the
    /// release.
    /// </summary>
    public static void Click(float x, float y)
    {
        Point(x, y);
        PlayerInput.buttons[0] = true;
        Player.Step();
        PlayerInput.buttons[0] = false;
        Player.Step();
    }

    public static void Drag(float x1, float y1, float x2, float y2)
    {
        Point(x1, y1);
        PlayerInput.buttons[0] = true;
        Player.Step();
        for (int i = 1; i <= 5; i++)
        {
            // Five equal moves after the press: drag 0 0 100 50 passes (20,10), (40,20) and on to
            // (100,50), seven frames in all.
            Point(x1 + (x2 - x1) * i / 5f, y1 + (y2 - y1) * i / 5f);
            Player.Step();
        }
        PlayerInput.buttons[0] = false;
        Player.Step();
    }

    public static void Key(string name)
    {
        KeyCode key = PlayerInput.KeyByName(name);
        PlayerInput.keys.Add(key);
        Player.Step();
        PlayerInput.keys.Remove(key);
        Player.Step();
    }

    static string Show(float v) { return ((int)Math.Round(v)).ToString(CultureInfo.InvariantCulture); }

    public static void Screen(TextWriter output)
    {
        foreach (GUIFrame.Item item in GUIFrame.LastFrame)
        {
            // Fully transparent or zero-area items are not listed; newlines in text print as \n so
            // each item stays on one line.
            if (item.color.a == 0f || item.rect.width == 0f || item.rect.height == 0f) continue;
            output.WriteLine(item.kind + " " + Show(item.rect.x) + " " + Show(item.rect.y) + " " + Show(item.rect.width) + "x" + Show(item.rect.height)
                + (string.IsNullOrEmpty(item.texture) ? "" : " [" + item.texture + "]")
                + (string.IsNullOrEmpty(item.text) ? "" : " \"" + item.text.Replace("\n", "\\n") + "\""));
        }
        Camera cam = Camera.main;
        if (cam == null) return;
        // Lists enabled colliders whose centre is in front of the camera and on screen, with y
        // flipped to the top-left origin that click takes.
        foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
        {
            Vector3 p = cam.WorldToScreenPoint(c.transform.position);
            if (p.z <= 0f || p.x < 0 || p.y < 0 || p.x > UnityEngine.Screen.width || p.y > UnityEngine.Screen.height) continue;
            output.WriteLine("object " + c.name + " at " + Show(p.x) + " " + Show(UnityEngine.Screen.height - p.y));
        }
    }
}
