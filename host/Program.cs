// The start: does the Unity player's part. Builds each scene in code, runs the frame loop and takes
// the user's commands on standard input (see README.md).
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefsFile = args.Length > 0 ? args[0] : "player.prefs";
        Player.output = Console.WriteLine;
        Scenes.Start(prefsFile);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            try { Commands.Execute(line, Console.Out); }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
        }
        PlayerPrefs.Save();
        return 0;
    }
}
