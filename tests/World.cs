/*
 * Gives each test a fresh game. The engine is reset, a new save folder is used and optionally
 * seeded, the scenes are registered, and Title is loaded with one frame run. Tests run one at a
 * time because they all share the static Engine.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, in a save folder of the test's own.</summary>
public static class World
{
    public static string Start(string savedLevelStar = null)
    {
        Engine.Reset();
        // A new GUID per call keeps one test's save from reaching another.
        string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = folder;
        if (savedLevelStar != null)
        {
            // Seeds only levelStar, in the level=stars&… form the game itself writes.
            File.WriteAllText(Path.Combine(folder, "GameSettings.json"), "{\"levelStar\":\"" + savedLevelStar + "\"}");
        }
        Scenes.Register();
        Engine.LoadScene("Title");
        Engine.Frame();
        return folder;
    }

    /// <summary>Starts with levels 1..level unlocked and plays level from level select.</summary>
    public static string Play(int level)
    {
        // For level 3 this saves 1=0&2=0&3=0, unlocking levels 1 to 3 with no stars.
        string folder = Start(string.Join("&", Enumerable.Range(1, level).Select(i => i + "=0")));
        Host.Click("Play");
        Engine.Frame();
        Host.Click("LevelBox", level);
        Engine.Run(0.1f);
        return folder;
    }

    public static T One<T>(string prefix)
    {
        return Named(prefix).First().GetComponent<T>();
    }

    public static GameObject[] Named(string prefix)
    {
        // A prefix match over active objects, so Enemy finds Enemy1 and Enemy2 alike.
        return Engine.ActiveObjects().Where(g => g.name.StartsWith(prefix)).ToArray();
    }
}
