// The level prefabs, one per level-data id, as the Unity editor would hold them. Sizes are in
// units (100 level-data pixels): a ground tile is 1.2 x 0.5, a character 0.6 x 0.6.
using System;
using System.Linq;
using UnityEngine;

public static class LevelPrefabs
{
    const int GroundLayer = 8;

    public static GameObject[] Build()
    {
        return new[]
        {
            Engine.Prefab(() => Character<CommonAllyController>("Ally1", "Player")),
            Engine.Prefab(Ally2),
            Engine.Prefab(Ally3),
            Engine.Prefab(Ally4),
            Engine.Prefab(() => Character<Ally5Controller>("Ally5", "Player", (g, a) => a.box2dGameObject = g.transform.Children().First().gameObject)),
            Engine.Prefab(() => Character<Ally6Controller>("Ally6", "Player", (g, a) =>
            {
                GameObject circle = Scenes.Obj("TeleportCircle", g.transform);
                circle.With<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 1.5f; });
                circle.With<TeleportCircle>().parentAlly = g;
                a.teleportHandler = circle;
            })),
            Engine.Prefab(() => Character<Enemy1Controller>("Enemy1", "Enemy")),
            Engine.Prefab(() => Character<Enemy2Controller>("Enemy2", "Enemy")),
            Engine.Prefab(() => Character<Enemy3Controller>("Enemy3", "Enemy")),
            Engine.Prefab(() => Character<Enemy4Controller>("Enemy4", "Enemy", (g, e) => e.circleLeg = Scenes.Obj("Leg", g.transform, 0, -0.2f))),
            Engine.Prefab(() => Solid("Ground", "Ground", 1.2f, 0.5f)),
            Engine.Prefab(() =>
            {
                GameObject g = Solid("Box", "Box", 0.6f, 0.6f);
                g.layer = 0;
                g.With<Rigidbody2D>();
                return g;
            }),
            Engine.Prefab(() =>
            {
                GameObject g = Solid("MovingPlatform", "Ground", 1.2f, 0.3f);
                g.With<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(1.2f, 0.5f); c.offset = new Vector2(0, 0.15f); });
                g.With<MovingPlatformController>();
                return g;
            }),
            Engine.Prefab(() =>
            {
                GameObject g = Solid("DestroyFloor", "Ground", 1.2f, 0.3f);
                g.With<Rigidbody2D>(r => r.isKinematic = true);
                g.With<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(1.2f, 0.5f); c.offset = new Vector2(0, 0.15f); });
                g.With<DestroyFloorController>();
                return g;
            }),
            Engine.Prefab(() =>
            {
                GameObject g = Scenes.Obj("TeleportGate", null, 0, 0, "TeleportGate");
                g.With<SpriteRenderer>();
                g.With<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(0.6f, 0.8f); });
                g.With<TeleportGateController>().gateFrontCircle = Scenes.Obj("GateCircle", g.transform);
                return g;
            }),
            Engine.Prefab(() =>
            {
                GameObject g = Scenes.Obj("Tutorial", null, 0, 0, "Tutorial");
                g.With<TutorialController>().tutorials = new GameObject[6];
                for (int i = 0; i < 6; i++)
                {
                    GameObject hint = Scenes.Obj("TutorialHint" + (i + 1), g.transform);
                    hint.With<SpriteRenderer>();
                    hint.SetActive(false);
                    g.GetComponent<TutorialController>().tutorials[i] = hint;
                }
                return g;
            }),
        };
    }

    static GameObject Solid(string name, string tag, float width, float height)
    {
        GameObject g = Scenes.Obj(name, null, 0, 0, tag);
        g.layer = GroundLayer;
        g.With<SpriteRenderer>();
        g.With<BoxCollider2D>(c => c.size = new Vector2(width, height));
        return g;
    }

    /// <summary>
    /// A character: body, trigger box, renderer, animator and controller on the root; a solid box,
    /// two foot points, a ground checker and a hidden teleport marker as children.
    /// </summary>
    static GameObject Character<T>(string name, string tag, Action<GameObject, T> wire = null) where T : CommonCharacter, new()
    {
        GameObject g = Scenes.Obj(name, null, 0, 0, tag);
        g.With<Rigidbody2D>();
        g.With<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(0.6f, 0.6f); });
        g.With<SpriteRenderer>();
        g.With<Animator>();
        T character = g.With<T>();
        Scenes.Obj("Body", g.transform, 0, 0, "CharacterBoxCollider").With<BoxCollider2D>(c => c.size = new Vector2(0.6f, 0.6f));
        character.groundCheckBack = Scenes.Obj("GroundCheckBack", g.transform, -0.25f, -0.36f).transform;
        character.groundCheckFront = Scenes.Obj("GroundCheckFront", g.transform, 0.25f, -0.36f).transform;
        character.groundChecker = Scenes.Obj("GroundChecker", g.transform, 0, -0.32f);
        character.groundChecker.With<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(0.5f, 0.06f); });
        character.groundChecker.With<GroundChecker>();
        character.teleportCircle = Scenes.Obj("TeleportMarker", g.transform);
        character.teleportCircle.SetActive(false);
        if (wire != null) wire(g, character);
        return g;
    }

    static GameObject Ally2()
    {
        return Character<Ally2Controller>("Ally2", "Player", (g, a) =>
        {
            a.shootSpawnLeft = Scenes.Obj("ShootSpawnLeft", g.transform, -0.5f, 0).transform;
            a.shootSpawnRight = Scenes.Obj("ShootSpawnRight", g.transform, 0.5f, 0).transform;
            a.bullet = Engine.Prefab(() =>
            {
                GameObject b = new GameObject("Bullet");
                b.With<SpriteRenderer>();
                b.With<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(0.15f, 0.1f); });
                b.With<BulletController>();
                b.With<DestroyByTime>().lifetime = 3f;
                return b;
            }).With<Rigidbody2D>(r => r.isKinematic = true);
        });
    }

    static GameObject Ally3()
    {
        return Character<Ally3Controller>("Ally3", "Player", (g, a) =>
        {
            a.tongue = Scenes.Obj("Tongue", g.transform, 0.3f, 0);
            a.tongue.With<LineRenderer>();
            a.tongue.With<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(0.1f, 0.1f); });
            a.tongue.With<TongueController>(t =>
            {
                t.parentAlly = g;
                t.rb2d = a.tongue.With<Rigidbody2D>(r => r.isKinematic = true);
            });
            a.tongue.SetActive(false);
            GameObject stop = Scenes.Obj("StopObject", g.transform, 0.45f, 0);
            stop.With<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(0.1f, 0.4f); });
            stop.With<StopObject>().parentAlly = g;
        });
    }

    static GameObject Ally4()
    {
        return Character<Ally4Controller>("Ally4", "Player", (g, a) =>
        {
            a.explosion = Engine.Prefab(() =>
            {
                GameObject e = new GameObject("Explosion");
                e.With<SpriteRenderer>();
                e.With<DestroyByTime>().lifetime = 1f;
                return e;
            });
            a.explosionCheckLeft = ExplosionCheck(g, "ExplosionCheckLeft", -0.6f, true);
            a.explosionCheckRight = ExplosionCheck(g, "ExplosionCheckRight", 0.6f, false);
        });
    }

    static GameObject ExplosionCheck(GameObject ally, string name, float x, bool isLeft)
    {
        GameObject g = Scenes.Obj(name, ally.transform, x, 0);
        g.With<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(0.6f, 0.4f); });
        g.With<ExplosionCheck>(e => { e.parentAlly = ally; e.isLeft = isLeft; });
        return g;
    }
}
