using System;
using System.IO;
using System.Linq;
using GlobalScripts;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the player does: its scenes, its commands, and the printed lines.
/// </summary>
static class Play
{
    static Play()
    {
        Scenes.Register();
    }

    /// <summary>Loads scene with the tutorial done or not, the progress saved, and fresh globals.</summary>
    public static void Load(string scene, int guide = 1, int progress = 0, int level = 1)
    {
        PlayerPrefs.SetInt("Guide", guide);
        PlayerPrefs.SetInt("WarShipMissile", progress);
        PlayerPrefs.SetInt(GUIController.IsGetEvaluateAward, 0);
        GlobalInfo.levelnumber = level;
        GlobalInfo.isSound = GlobalInfo.isMusic = true;
        Time.timeScale = 1;
        Engine.Quit = false;
        Input.Axes.Clear();
        Engine.Load(scene);
    }

    /// <summary>A mission at level, past its briefing, its first shot ready.</summary>
    public static string Battle(int level, int guide = 1)
    {
        Load("BattleField", guide, 0, level);
        return Run("wait 1.3", "click Skip");
    }

    /// <summary>Runs the player's commands and returns what they printed.</summary>
    public static string Run(params string[] commands)
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var command in commands)
                Commands.Run(command);
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return output.ToString();
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static int Count(string name) { return Engine.Roots.Count(o => o.name == name); }

    public static int Lines(string output, string line) { return output.Split('\n').Count(l => l.Trim() == line); }
}
