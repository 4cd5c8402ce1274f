/*
 * Checks each character's action in a level. A test plays a level with World.Play, taps a
 * character, advances simulated time, and reads positions, velocities, the animator status or
 * collider sizes. SceneryTests does the same for patrolling enemies, moving platforms, teleport
 * gates and boxes. Times passed to Engine.Run add up within a test and count from 0.1 s after the
 * level starts, which World.Play has already run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    static GameObject First(string prefix) { return World.Named(prefix)[0]; }

    /// <summary>
    /// These tests expect the status integer to be 3 once a tap has taken effect.
    /// </summary>
    static int Status(string prefix) { return World.One<Animator>(prefix).GetInteger("status"); }

    [Fact]
    public void TheTutorialAllyTakesTheFirstTapAndStartsTheGame()
    {
        World.Play(1);
        // In level 1 only a tap on Ally1 counts at first: a tap on Ally2 neither acts nor starts
        // the game until Ally1 has been tapped.
        Host.Click("Ally2");
        Assert.NotEqual(3, Status("Ally2"));
        Assert.False(GameManager.Instance.isGameStarted);
        Host.Click("Ally1");
        Assert.Equal(3, Status("Ally1"));
        Assert.True(GameManager.Instance.isGameStarted);
        Host.Click("Ally2");
        Assert.Equal(3, Status("Ally2"));
    }

    [Fact]
    public void Ally2JumpsAndShootsBothWays()
    {
        World.Play(3);
        Host.Click("Ally2");
        Engine.Run(0.3f);
        // 0.3 s after the tap, Ally2 is above y -1, in its jump.
        Assert.True(First("Ally2").transform.position.y > -1f);
        Engine.Run(2.75f);
        // At 3.05 s two bullets fly at x speeds -3 and 3; sorting makes the check independent of
        // object order.
        Assert.Equal(new[] { -3f, 3f }, World.Named("Bullet").Select(b => b.GetComponent<Rigidbody2D>().velocity.x).OrderBy(v => v));
        Engine.Run(0.3f);
        Assert.Empty(World.Named("Bullet"));
        // By 3.35 s the bullets are gone, and they have pushed Enemy1 right and Enemy2 left.
        Assert.True(World.One<Rigidbody2D>("Enemy1").velocity.x > 1f);
        Assert.True(World.One<Rigidbody2D>("Enemy2").velocity.x < -1f);
    }

    [Fact]
    public void Ally3PullsTheEnemyOntoTheDestroyFloorWhichFalls()
    {
        World.Play(2);
        Host.Click("Ally3");
        // The tongue shows by 0.4 s, holds Enemy1 by 0.6 s and is gone by 1.0 s, with the enemy
        // pulled to an x between -0.5 and 0.1.
        Engine.Run(0.4f);
        Assert.True(First("Tongue").activeSelf);
        Engine.Run(0.2f);
        Assert.True(World.One<Enemy1Controller>("Enemy1").isTongue);
        Engine.Run(0.4f);
        Assert.False(World.One<Ally3Controller>("Ally3").IsHooking());
        Assert.Empty(World.Named("Tongue"));
        Assert.InRange(First("Enemy1").transform.position.x, -0.5f, 0.1f);

        // The destroy floor has moved off x 0 and sits at y -1.7; within another second it falls
        // below -2, taking the enemy below -1.5.
        Transform floor = First("DestroyFloor").transform;
        Assert.NotEqual(0f, floor.position.x);
        Assert.Equal(-1.7f, floor.position.y, 2);
        Engine.Run(1f);
        Assert.True(floor.position.y < -2f);
        Assert.True(First("Enemy1").transform.position.y < -1.5f);
    }

    [Fact]
    public void Ally4ExplodesPushingItsNeighboursAway()
    {
        World.Play(4);
        Host.Click("Ally4");
        // Two taps set off Ally4. 1.1 s later there is one Explosion( object, Ally4's alpha is 0,
        // and the enemies on either side fly away at more than 5 units a second. A second later
        // Ally4 is gone.
        Host.Click("Ally4");
        Engine.Run(1.1f);
        Assert.Single(World.Named("Explosion("));
        Assert.Equal(0f, World.One<SpriteRenderer>("Ally4").material.color.a);
        Assert.True(World.One<Rigidbody2D>("Enemy1").velocity.x > 5f);
        Assert.True(World.One<Rigidbody2D>("Enemy3").velocity.x < -5f);
        Engine.Run(1f);
        Assert.Empty(World.Named("Ally4"));
    }

    [Fact]
    public void Ally5TogglesFlatAndNormal()
    {
        World.Play(5);
        Ally5Controller ally = World.One<Ally5Controller>("Ally5");
        Host.Click("Ally5");
        Assert.True(ally.IsNormal());
        // One tap stands Ally5 up, with its own collider and box2dGameObject's both 0.6 square; a
        // second tap 0.6 s later flattens the latter to 1.29 by 0.35.
        Assert.Equal(new Vector2(0.6f, 0.6f), ally.GetComponent<BoxCollider2D>().size);
        Assert.Equal(new Vector2(0.6f, 0.6f), ally.box2dGameObject.GetComponent<BoxCollider2D>().size);
        Engine.Run(0.6f);
        Host.Click("Ally5");
        Assert.False(ally.IsNormal());
        Assert.Equal(new Vector2(1.29f, 0.35f), ally.box2dGameObject.GetComponent<BoxCollider2D>().size);
    }

    [Fact]
    public void Ally6SwapsWithTheNearestCharacter()
    {
        World.Play(6);
        Vector3 ally = First("Ally6").transform.position, enemy = First("Enemy1").transform.position;
        Host.Click("Ally6");
        // Ally6 and Enemy1 trade x positions, to two decimals.
        Assert.Equal(enemy.x, First("Ally6").transform.position.x, 2);
        Assert.Equal(ally.x, First("Enemy1").transform.position.x, 2);
    }

    [Fact]
    public void Enemy2JumpsOnItsTimerAndEnemy3RefusesAPushMidHop()
    {
        World.Play(4);
        Enemy3Controller enemy3 = World.One<Enemy3Controller>("Enemy3");
        // Steps at most 600 frames waiting for Enemy3 to be mid-hop, so the test ends even if the
        // hop never comes.
        for (int i = 0; i < 600 && enemy3.isAllowToPushJump; i++) Engine.Frame();
        Assert.False(enemy3.isAllowToPushJump);
        Assert.Equal(3, Status("Enemy3"));
        // A push while mid-hop leaves its x velocity at 0.
        enemy3.PushJump(true);
        Engine.Run(0.05f);
        Assert.Equal(0f, enemy3.rb2d.velocity.x);

        World.Play(3);
        // Untouched, Enemy2 stays at y -1.25 until 4.6 s after the start and is above -1 by 5.6 s.
        Engine.Run(4.5f);
        Assert.Equal(-1.25f, First("Enemy2").transform.position.y, 1);
        Engine.Run(1f);
        Assert.True(First("Enemy2").transform.position.y > -1f);
    }
}

public class SceneryTests
{
    static Transform First(string prefix) { return World.Named(prefix)[0].transform; }

    [Fact]
    public void Enemy4PatrolsToItsLedgeEndWaitsAndTurns()
    {
        World.Play(15);
        Engine.Run(1.5f);
        // Enemy4 reaches x 2.1 to 2.3 by 1.6 s and stays there for the next second; within 2 s
        // after that it walks back more than 0.5.
        float end = First("Enemy4").position.x;
        Assert.InRange(end, 2.1f, 2.3f);
        Engine.Run(1f);
        Assert.Equal(end, First("Enemy4").position.x, 2);
        Engine.Run(2f);
        Assert.True(First("Enemy4").position.x < end - 0.5f);
    }

    [Fact]
    public void AMovingPlatformShuttlesAlongItsTrackAndCarriesItsRider()
    {
        World.Play(11);
        Transform platform = First("MovingPlatform");
        // The platform starts near x 1.9, reaches 0.8 at 1.5 s and 3.2 at 4.9 s.
        Assert.InRange(platform.position.x, 1.8f, 2f);
        Engine.Run(1.4f);
        Assert.Equal(0.8f, platform.position.x, 2);
        Engine.Run(3.4f);
        Assert.Equal(3.2f, platform.position.x, 2);

        World.Play(12);
        platform = First("MovingPlatform");
        // Ally4 keeps its offset from the platform, to one decimal, while the platform moves below
        // x 0.3, so the rider travels with it.
        float offset = First("Ally4").position.x - platform.position.x;
        Engine.Run(1f);
        Assert.True(platform.position.x < 0.3f);
        Assert.Equal(offset, First("Ally4").position.x - platform.position.x, 1);
    }

    [Fact]
    public void ATeleportGateSendsAnAllyToTheOtherGate()
    {
        World.Play(14);
        Host.Click("Ally2");
        Engine.Run(0.5f);
        // Half a second after the tap, Ally2 is at x 1.8 and above y 0, at the other gate.
        Assert.Equal(1.8f, First("Ally2").position.x, 1);
        Assert.True(First("Ally2").position.y > 0f);
    }

    [Fact]
    public void ABoxTurnsTheTongueBackUnpulled()
    {
        World.Play(16);
        // The tongue comes back within 1.5 s with nothing hooked, and the box's x is unchanged.
        Vector3 box = First("Box").position;
        Host.Click("Ally3");
        Engine.Run(1.5f);
        Assert.False(World.One<Ally3Controller>("Ally3").IsHooking());
        Assert.Equal(box.x, First("Box").position.x, 1);
    }
}
