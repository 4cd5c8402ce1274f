// The host's part: the scenes and manager prefabs that the Unity editor would hold for the game.
// Art is a blank placeholder: objects carry renderers with nothing to draw.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ButtonState = CommonButtonController.ButtonState;

public static class Scenes
{
    static GameObject gameManager, soundManager, hudManager, sdkManager;

    /// <summary>Builds the prefabs and registers the scenes Title, Level, Main and Final.</summary>
    public static void Register()
    {
        gameManager = Engine.Prefab(() =>
        {
            GameObject g = new GameObject("GameManager");
            g.AddComponent<GameManager>();
            g.AddComponent<RoundBuilder>().gameObjects = LevelPrefabs.Build();
            return g;
        });
        soundManager = Engine.Prefab(() =>
        {
            GameObject g = new GameObject("SoundManager");
            SoundManager sound = g.AddComponent<SoundManager>();
            sound.efxSource = g.AddComponent<AudioSource>();
            sound.bgSource = g.AddComponent<AudioSource>();
            return g;
        });
        hudManager = Engine.Prefab(BuildHud);
        sdkManager = Engine.Prefab(() =>
        {
            GameObject g = new GameObject("SDKManager");
            g.AddComponent<SDKManager>();
            return g;
        });
        Engine.Scenes["Title"] = BuildTitle;
        Engine.Scenes["Level"] = BuildLevel;
        Engine.Scenes["Main"] = BuildMain;
        Engine.Scenes["Final"] = () =>
        {
            SceneBase();
            Button("Exit", null, 0, -1.5f, ButtonState.Exit).exitToScene = CommonButtonController.ExitToScene.Title;
        };
    }

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = null)
    {
        GameObject g = new GameObject(name);
        if (tag != null) g.tag = tag;
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    public static T With<T>(this GameObject g, Action<T> set = null) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    static TextMesh Label(string name, Transform parent, float x, float y)
    {
        GameObject g = Obj(name, parent, x, y);
        g.With<MeshRenderer>();
        return g.With<TextMesh>();
    }

    static CommonButtonController Button(string name, Transform parent, float x, float y, ButtonState state)
    {
        GameObject g = Obj(name, parent, x, y);
        g.With<SpriteRenderer>();
        g.With<BoxCollider2D>(c => c.isTrigger = true);
        CommonButtonController b = g.With<CommonButtonController>(c => c.state = state);
        b.icons = Enum.GetNames(typeof(ButtonState)).Select(n => Obj("icon " + n, g.transform)).ToArray();
        b.bg = Obj("bg", g.transform);
        return b;
    }

    static GameObject BuildHud()
    {
        GameObject g = new GameObject("HudManager");
        HudManager hud = g.AddComponent<HudManager>();
        hud.accountBox = Obj("AccountBox", g.transform, -3.4f, 2.0f);
        GameObject avatar = Obj("Avatar", hud.accountBox.transform);
        hud.imageAvatar = avatar.With<Image>();
        hud.buttonAvatar = avatar.With<Button>();
        GameObject username = Obj("Username", hud.accountBox.transform, 0.6f, 0);
        username.With<RectTransform>(r => r.sizeDelta = new Vector2(0, 40));
        hud.buttonUsername = username.With<Button>();
        hud.textUsername = Obj("UsernameText", username.transform).With<Text>();
        hud.logText = Obj("Log", g.transform, 0, -2.2f).With<Text>();
        return g;
    }

    // Every scene holds the camera and the Loader with the four manager prefabs.
    static GameObject SceneBase()
    {
        GameObject camera = Obj("Main Camera", null, 0, 0, "MainCamera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.With<Camera>();
        Obj("Loader").With<Loader>(l =>
        {
            l.gameManager = gameManager;
            l.soundManager = soundManager;
            l.hudManager = hudManager;
            l.sdkManager = sdkManager;
        });
        return camera;
    }

    static void BuildTitle()
    {
        SceneBase();
        Obj("TitleController").With<TitleController>();
        Button("Play", null, 0, -0.6f, ButtonState.Play);
        Button("Sound", null, -3.3f, -1.9f, ButtonState.SoundOn);
        Button("User", null, 3.3f, 1.9f, ButtonState.User);
        Button("Game", null, 2.3f, -1.9f, ButtonState.Game);
        Button("Star", null, 3.3f, -1.9f, ButtonState.Star);
        GameObject ga = Obj("GAScript");
        ga.With<GAScript>().googleAnalytics = ga.With<GoogleAnalyticsV4>();
    }

    static void BuildLevel()
    {
        SceneBase();
        GameObject levelBox = Engine.Prefab(() =>
        {
            GameObject g = new GameObject("LevelBox");
            g.With<SpriteRenderer>();
            g.With<BoxCollider2D>(c => c.isTrigger = true);
            g.With<LevelBoxController>(b =>
            {
                b.textLevel = Label("Number", g.transform, 0, 0.1f);
                b.stars = Enumerable.Range(1, 3).Select(i => Obj("Star" + i, g.transform, (i - 2) * 0.2f, -0.25f)).ToArray();
                foreach (GameObject star in b.stars) star.SetActive(false);
            });
            return g;
        });
        Obj("LevelController").With<LevelController>().levelBox = levelBox;
        Button("Exit", null, -3.5f, -2.1f, ButtonState.Exit).exitToScene = CommonButtonController.ExitToScene.Title;
    }

    static void BuildMain()
    {
        GameObject camera = SceneBase();
        camera.With<CameraController>().cameraObject = camera.GetComponent<Camera>();

        GameObject pause = Obj("PauseMenu", null, 0, 0.3f);
        pause.With<MeshRenderer>();
        pause.With<PauseMenuController>().textMesh = pause.With<TextMesh>();
        Button("Resume", pause.transform, 0, -0.8f, ButtonState.Play).isPlayResume = true;
        Button("Sound", pause.transform, -1.2f, -0.8f, ButtonState.SoundOn);
        Button("Exit", pause.transform, 1.2f, -0.8f, ButtonState.Exit).exitToScene = CommonButtonController.ExitToScene.Level;

        GameObject result = Obj("ResultMenu", null, 0, 0.3f);
        result.With<MeshRenderer>();
        ResultMenuController menu = result.With<ResultMenuController>();
        menu.textMesh = result.With<TextMesh>();
        menu.stars = Enumerable.Range(1, 3).Select(i => Obj("Star" + i, result.transform, (i - 2) * 0.6f, 0.6f)).ToArray();
        foreach (GameObject star in menu.stars)
        {
            star.With<Animator>();
            star.SetActive(false);
        }
        menu.scoreGameObject = Label("Score", result.transform, 0, 0).gameObject;
        menu.tryagainGameObject = Label("TryAgain", result.transform, 0, 0).gameObject;
        menu.tryagainGameObject.GetComponent<TextMesh>().text = "Try again";
        menu.buttonCenter = Button("Center", result.transform, 0, -0.8f, ButtonState.Restart).gameObject;
        menu.buttonRight = Button("Right", result.transform, 1.2f, -0.8f, ButtonState.Next).gameObject;
        Button("Exit", result.transform, -1.2f, -0.8f, ButtonState.Exit).exitToScene = CommonButtonController.ExitToScene.Level;
        menu.winIcon = Obj("WinIcon", result.transform, 0, 1.2f);
        menu.loseIcon = Obj("LoseIcon", result.transform, 0, 1.2f);

        GameObject bar = Obj("TimeBar", null, 0, 2.1f);
        TimeBarController time = bar.With<TimeBarController>();
        time.stars = Enumerable.Range(1, 3).Select(i => Obj("TimeStar" + i, bar.transform, -1.6f + i * 0.8f, 0)).ToArray();
        time.timecore = Obj("TimeCore", bar.transform);
        time.timecore.With<SpriteRenderer>();
        time.audioClock = new AudioClip();

        GameObject backdrop = Obj("Backdrop", null, 0, 0);
        backdrop.With<SpriteRenderer>();

        Obj("GameController").With<GameController>(c =>
        {
            c.pauseMenu = pause;
            c.resultMenu = result;
            c.timeBar = bar;
            c.backdrop = backdrop;
        });
        CircleButton("Restart", CircleButtonController.CircleButtonState.Restart, new Vector2(0, 1), new Vector2(0.4f, -0.4f));
        CircleButton("Pause", CircleButtonController.CircleButtonState.Pause, new Vector2(1, 1), new Vector2(-0.4f, -0.4f));
    }

    static void CircleButton(string name, CircleButtonController.CircleButtonState state, Vector2 corner, Vector2 offset)
    {
        GameObject g = Obj(name);
        g.With<CircleCollider2D>(c => c.isTrigger = true);
        g.With<CircleButtonController>(b =>
        {
            b.state = state;
            b.normalObjects = new[] { Obj("normal Restart", g.transform), Obj("normal Pause", g.transform) };
            b.activeObjects = new[] { Obj("active Restart", g.transform), Obj("active Pause", g.transform) };
        });
        g.With<AutoPinEdge>(p =>
        {
            p.cornerVector = corner;
            p.offsetVector = offset;
        });
    }
}
