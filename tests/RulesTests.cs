/*
 * Checks rules that need no play: the mapping from level pixels to world units, collider group
 * matching, and level unlocking without a save.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void LevelPixelsBecomeWorldUnits()
    {
        // The 800 by 480 pixel field maps onto x -4..4 and y 2.4..-2.4 at 100 pixels a unit, with
        // y flipped; 520 on the x axis gives 520/100 - 4 = 1.2.
        Assert.Equal(new Vector3(-4f, 2.4f), Common.GetUnityPos(0, 0));
        Assert.Equal(new Vector3(4f, -2.4f), Common.GetUnityPos(800, 480));
        Assert.Equal(1.2f, Common.ConvertJSPXtoUnityPoint(520, true), 4);
    }

    [Fact]
    public void CheckColliderAnswersOnlyTheAskedGroups()
    {
        World.Start();
        GameObject box = new GameObject("Box") { tag = "Box" };
        BoxCollider2D col = box.AddComponent<BoxCollider2D>();
        ReturnSet r = Common.CheckCollider(col, ColliderType.Enemy, ColliderType.Box);
        Assert.True(r.result);
        Assert.Same(box, r.resultObject);
        Assert.Equal(ColliderType.Box, (ColliderType)r.extraObject);
        Assert.False(Common.CheckCollider(col, ColliderType.Enemy, ColliderType.Player).result);
        // The CharacterBoxCollider tag matches none of the three groups.
        box.tag = "CharacterBoxCollider";
        Assert.False(Common.CheckCollider(col, ColliderType.Enemy, ColliderType.Player, ColliderType.Box).result);
    }

    [Fact]
    public void NoSaveUnlocksLevelOneAndTheLastLevelUnlocksNothing()
    {
        World.Start();
        Assert.Equal(1, GameManager.Instance.level);
        Assert.Equal(0, GameManager.Instance.levelStar[1]);
        // Scoring level 30 unlocks no level 31, and a new GameSettings reads its two stars.
        GameManager.Instance.UpdateScore(30, 2);
        Assert.False(GameManager.Instance.levelStar.ContainsKey(31));
        Assert.Equal(2, new GameSettings().LevelStar[30]);
    }
}
