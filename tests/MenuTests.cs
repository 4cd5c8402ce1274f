/*
 * Checks the title screen and level select: each manager object made once, saved stars loaded, the
 * sound toggle, escape handling and which level boxes can be played.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartMakesTheManagersOnceAndLoadsSavedStars()
    {
        // Going to Level and back with escape loads Title a second time, and each manager must
        // still exist only once.
        World.Start("1=3&2=1&3=0");
        Host.Click("Play");
        Host.Command("key escape");
        Engine.Frame();

        Assert.Equal("Title", Engine.ActiveScene);
        foreach (string manager in new[] { "GameManager", "SoundManager", "HudManager", "SDKManager" })
        {
            Assert.Single(World.Named(manager));
        }
        Assert.Equal(3, GameManager.Instance.levelStar[1]);
        Assert.Equal(1, GameManager.Instance.levelStar[2]);
        // The current level starts at 3, the last level in the save.
        Assert.Equal(3, GameManager.Instance.level);
    }

    [Fact]
    public void TitlePlaySoundAndEscape()
    {
        World.Start();
        Host.Click("Sound");
        Assert.False(SoundManager.Instance.isBgSoundPlaying);
        Assert.Single(World.Named("icon SoundOff"));
        Assert.Empty(World.Named("icon SoundOn"));
        Host.Click("Sound");
        Assert.True(SoundManager.Instance.isBgSoundPlaying);
        Assert.Single(World.Named("icon SoundOn"));

        Host.Click("Play");
        Assert.Equal("Level", Engine.ActiveScene);
        Host.Command("key escape");
        Engine.Frame();
        Assert.Equal("Title", Engine.ActiveScene);
        // Escape on Level returns to Title; escape on Title asks to quit.
        Assert.False(Engine.QuitRequested);
        Host.Command("key escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LevelSelectShowsUnlockedLevelsAndPlaysOne()
    {
        World.Start("1=3&2=2&3=0");
        Host.Click("Play");
        Engine.Frame();
        GameObject[] boxes = World.Named("LevelBox");
        Assert.Equal(30, boxes.Length);
        LevelBoxAt(boxes, 2, out TextMesh number, out int stars);
        Assert.Equal("2", number.text);
        Assert.Equal(2, stars);
        LevelBoxAt(boxes, 4, out number, out stars);
        // Level 4 is not in the save, so its box shows no number.
        Assert.Equal("", number.text);

        // Tapping that locked box leaves the game on Level, with the level still 3.
        Host.Click("LevelBox", 4);
        Assert.Equal("Level", Engine.ActiveScene);
        Assert.Equal(3, GameManager.Instance.level);
        Host.Click("Exit");
        Assert.Equal("Title", Engine.ActiveScene);

        Host.Click("Play");
        Engine.Frame();
        Host.Click("LevelBox", 2);
        Assert.Equal(2, GameManager.Instance.level);
        Assert.Equal("Main", Engine.ActiveScene);
    }

    /// <summary>
    /// Boxes are taken in World.Named order, with level n's box at index n - 1; the number is the
    /// first child TextMesh, and the stars are active children named Star….
    /// </summary>
    static void LevelBoxAt(GameObject[] boxes, int level, out TextMesh number, out int stars)
    {
        Transform box = boxes[level - 1].transform;
        number = box.Children().Select(c => c.GetComponent<TextMesh>()).First(t => t != null);
        stars = box.Children().Count(c => c.gameObject.name.StartsWith("Star") && c.gameObject.activeSelf);
    }
}
