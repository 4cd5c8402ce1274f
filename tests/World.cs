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
        string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = folder;
        if (savedLevelStar != null)
        {
            File.WriteAllText(Path.Combine(folder, "GameSettings.json"), "{\"levelStar\":\"" + savedLevelStar + "\"}");
        }
        Scenes.Register();
        Engine.LoadScene("Title");
        Engine.Frame();
        return folder;
    }

    public static GameObject[] Named(string prefix)
    {
        return Engine.ActiveObjects().Where(g => g.name.StartsWith(prefix)).ToArray();
    }
}
