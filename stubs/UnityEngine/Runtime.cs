// Stand-in for Unity's runtime services and plain components: Time, Input, Debug, Application,
// JsonUtility, Resources, WaitForSeconds, Camera, renderers, TextMesh, Animator, audio, textures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return Engine.time; } }
        public static float deltaTime { get { return Engine.inFixedStep ? Engine.FixedTime : Engine.FrameTime; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        static string dataPath;

        /// <summary>The save folder; the host or a test may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { return dataPath ?? (persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "puzzle-game")); }
            // Unlike Unity, where persistentDataPath is read-only, this stub lets it be set, and
            // setting it also creates the folder.
            set { dataPath = value; Directory.CreateDirectory(value); }
        }

        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>Writes and reads public and [SerializeField] fields, as Unity's serializer does.</summary>
    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))));
        }

        public static string ToJson(object obj)
        {
            JsonObject json = new JsonObject();
            foreach (FieldInfo f in Fields(obj.GetType())) json[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType);
            return json.ToJsonString(new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonObject data = JsonNode.Parse(json).AsObject();
            foreach (FieldInfo f in Fields(objectToOverwrite.GetType()))
            {
                JsonNode v;
                if (data.TryGetPropertyValue(f.Name, out v)) f.SetValue(objectToOverwrite, v.Deserialize(f.FieldType));
            }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads assets from the Resources folder copied beside the build.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.GetFiles(folder, path + ".*").FirstOrDefault();
            // Only text assets come back here: for any T that a TextAsset cannot be cast to, the
            // result is null, while Unity also loads sprites, prefabs and other asset types.
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 2.4f;
        public float aspect = 800f / 480f;

        public static Camera main
        {
            get { return Engine.ActiveObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material instance;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>Each renderer gets its own material on first use, as Unity's does.</summary>
        public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public float startWidth, endWidth;

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, int> integers;

        public void SetInteger(string name, int value) { (integers ?? (integers = new Dictionary<string, int>()))[name] = value; }
        public int GetInteger(string name) { int v; return integers != null && integers.TryGetValue(name, out v) ? v : 0; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets isPlaying and makes no sound; unlike Unity, isPlaying stays true until
        /// Stop, even after the clip would have ended.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored, unlike Unity, which uses them for the sprite's area
            // and pivot.
            return new Sprite { texture = texture };
        }
    }
}
