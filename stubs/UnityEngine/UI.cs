// Stand-in for Unity's UI and scene manager modules (UnityEngine.UI, UnityEngine.SceneManagement):
// the members the game's scripts call.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour { }

    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;

        /// <summary>A plain estimate: half the font size for each character.</summary>
        public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
    }
}

namespace UnityEngine
{
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
