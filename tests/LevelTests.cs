/*
 * Plays whole levels through World, Host and Engine. Each test starts a level, taps characters or
 * menu buttons and advances simulated time with Engine.Run. It then reads GameManager.Instance
 * flags, the result text, star counts or the save file. Times given to Engine.Run add up within a
 * test, so later checks count from earlier runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static Vector3 Pos(string prefix, int n = 0) { return World.Named(prefix)[n].transform.position; }

    static string ResultText() { return World.One<TextMesh>("ResultMenu").text; }

    /// <summary>
    /// Counts the result menu's active children named Star…, so a hidden star counts as lost.
    /// </summary>
    static int ResultStars() { return World.Named("ResultMenu")[0].transform.Children().Count(c => c.gameObject.name.StartsWith("Star") && c.gameObject.activeSelf); }

    [Fact]
    public void LevelRecordsArePlacedFlippedAndCounted()
    {
        Dictionary<string, object> data = (Dictionary<string, object>)MiniJSON.Json.Deserialize(Common.GetLevelData());
        Assert.Equal(30, data.Count);
        // Counts down so that level 3 is the one left loaded, and the checks below read its
        // Enemy2, Enemy1 and Tutorial; levels 1 and 2 are not counted.
        for (int level = 30; level >= 3; level--)
        {
            World.Play(level);
            List<object> records = (List<object>)data[level.ToString()];
            // Each record whose id begins with Enemy should give one object tagged Enemy.
            int enemies = records.Count(r => ((Dictionary<string, object>)r)["id"].ToString().StartsWith("Enemy"));
            Assert.Equal(enemies, GameObject.FindGameObjectsWithTag("Enemy").Length);
        }
        Assert.Equal(Common.GetUnityPos(260, 360).x, Pos("Enemy2").x, 2);
        Assert.True(World.One<Enemy2Controller>("Enemy2").isFacingLeft);
        // Facing left shows as an x scale of -1.
        Assert.Equal(-1, World.Named("Enemy2")[0].transform.localScale.x);
        Assert.False(World.One<Enemy1Controller>("Enemy1").isFacingLeft);
        Assert.Equal(Common.GetUnityPos(400, 260).x + 0.75f, Pos("Tutorial").x, 2);
        Assert.Single(World.Named("TutorialHint3"));

        World.Play(5);
        Assert.False(World.One<Ally5Controller>("Ally5").IsNormal());
        Assert.Equal(0.35f, World.One<BoxCollider2D>("Ally5").size.y, 2);
    }

    [Fact]
    public void AnAllyFallingOffLosesAndTheLastEnemyFallingOffWins()
    {
        World.Play(1);
        Host.Click("Ally1");
        // Ally2 is moved to x 3.5, y -1.25; within one second it has fallen off and the level is
        // lost.
        World.Named("Ally2")[0].transform.position = new Vector3(3.5f, -1.25f);
        Engine.Run(1f);
        Assert.True(GameManager.Instance.isGameOver);
        Assert.False(GameManager.Instance.isWin);
        Assert.Equal("OOPS\n\n", ResultText());

        World.Play(3);
        Host.Click("Ally2");
        Engine.Run(3.5f);
        // At 3.5 s after the tap both enemies remain and the game runs on; by 5.5 s both are gone
        // and the level is won.
        Assert.Equal(2, World.Named("Enemy").Length);
        Assert.False(GameManager.Instance.isGameOver);
        Engine.Run(2f);
        Assert.Empty(World.Named("Enemy"));
        Assert.True(GameManager.Instance.isWin);
    }

    [Fact]
    public void TheTimeBarDropsAStarEachThirdAndEndsTheGame()
    {
        World.Play(1);
        Host.Click("Ally1");
        // Run times add up to 10, 11.5, 21.5 and 32 s after the tap: one star is gone between 10
        // and 11.5 s, a second by 21.5 s and the last by 32 s, which ends the game as a loss.
        Engine.Run(10f);
        Assert.Equal(3, World.Named("TimeStar").Length);
        Engine.Run(1.5f);
        Assert.Equal(2, World.Named("TimeStar").Length);
        Engine.Run(10f);
        Assert.Single(World.Named("TimeStar"));
        Engine.Run(10.5f);
        Assert.Empty(World.Named("TimeStar"));
        Assert.True(GameManager.Instance.isGameOver);
        Assert.False(GameManager.Instance.isWin);
        Engine.Frame();
        Assert.Equal("OOPS\n\n", ResultText());
    }

    [Fact]
    public void AWinShowsItsResultAndSavesTheStars()
    {
        string folder = World.Play(1);
        Host.Click("Ally1");
        Host.Click("Ally2");
        Engine.Run(5f);
        Assert.Equal("Victory\n\n", ResultText());
        Assert.Equal(3, ResultStars());
        // The score bounds, 1000 and 1100, are written as three times 200 plus 400 and plus 500.
        Assert.InRange(int.Parse(World.One<TextMesh>("Score").text.Trim()), 3 * 200 + 400, 3 * 200 + 500);
        // The saved levelStar string records level 1 with three stars and level 2 unlocked with
        // none.
        Assert.Contains("1=3&2=0", File.ReadAllText(Path.Combine(folder, "GameSettings.json")));

        // In the replay, waiting 11 s before the second tap costs one time star, as in the time
        // bar test, so this win earns two.
        Host.Click("Center");
        Host.Click("Ally1");
        Engine.Run(11f);
        Host.Click("Ally2");
        Engine.Run(5f);
        Assert.Equal(2, ResultStars());

        // A fresh engine on the same save folder reloads Title; level 1 now reads 2, so the later,
        // lower result replaced the earlier three.
        Engine.Reset();
        Application.persistentDataPath = folder;
        Scenes.Register();
        Engine.LoadScene("Title");
        Assert.Equal(2, GameManager.Instance.levelStar[1]);
        Assert.Equal(0, GameManager.Instance.levelStar[2]);
    }

    [Fact]
    public void PauseResumeRestartAndNext()
    {
        World.Play(1);
        Host.Click("Ally1");
        Engine.Run(1f);
        // Escape pauses: the time core's x scale holds for a second, and a tap on Ally2 does not
        // set its status to 3.
        Host.Command("key escape");
        Transform core = World.Named("TimeCore")[0].transform;
        float scale = core.localScale.x;
        Engine.Run(1f);
        Assert.Equal(scale, core.localScale.x);
        Host.Click("Ally2");
        Assert.NotEqual(3, World.One<Animator>("Ally2").GetInteger("status"));

        Host.Click("Resume");
        Engine.Run(1f);
        Assert.False(GameManager.Instance.isPauseGame);
        Assert.True(core.localScale.x < scale);

        // Kept so the test can check that Restart puts a new Ally1 in place of this one.
        GameObject ally = World.Named("Ally1")[0];
        Host.Click("Pause");
        Assert.True(GameManager.Instance.isPauseGame);
        Engine.Run(0.5f);
        Host.Click("Resume");
        Host.Click("Restart");
        Engine.Frame();
        Assert.True(ally == null);
        Assert.Single(World.Named("Ally1"));
        Assert.Equal(1f, core.localScale.x);
        Assert.False(GameManager.Instance.isGameStarted);
        Host.Click("Pause");
        Engine.Run(0.5f);
        Host.Click("Exit");
        Assert.Equal("Level", Engine.ActiveScene);

        World.Play(3);
        Host.Click("Ally2");
        Engine.Run(6f);
        // After winning level 3, Right goes on to level 4 in the Main scene; after level 30,
        // NextLevel leads to the Final scene.
        Host.Click("Right");
        Engine.Frame();
        Assert.Equal("Main", Engine.ActiveScene);
        Assert.Equal(4, GameManager.Instance.level);
        GameManager.Instance.ChangeNextLevel(30);
        GameController.Instance.NextLevel();
        Engine.Frame();
        Assert.Equal("Final", Engine.ActiveScene);
    }
}
