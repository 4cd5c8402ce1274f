// The host's input and output: typed commands become taps, keys and frames; show prints the world.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Taps the Nth (from 1) active on-screen object whose name starts with name; as in Unity,
    /// only an object with a collider takes a tap.
    /// </summary>
    public static bool Click(string name, int n = 1)
    {
        GameObject target = Engine.ActiveObjects().Where(g => g.name.StartsWith(name) && g.GetComponent<Collider2D>() != null && OnScreen(g)).Skip(n - 1).FirstOrDefault();
        if (target == null)
        {
            Console.WriteLine("No object to click: " + name);
            return false;
        }
        Engine.Tap(target);
        Engine.Frame();
        return true;
    }

    static bool OnScreen(GameObject g)
    {
        Camera camera = Camera.main;
        if (camera == null) return true;
        Vector3 low = camera.ViewportToWorldPoint(Vector3.zero), high = camera.ViewportToWorldPoint(Vector3.one), p = g.transform.position;
        return p.x >= low.x && p.x <= high.x && p.y >= low.y && p.y <= high.y;
    }

    public static void Show()
    {
        Console.WriteLine("Scene " + Engine.ActiveScene + " at " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " s");
        foreach (GameObject g in Engine.ActiveObjects())
        {
            string line = g.name + " " + g.transform.position;
            TextMesh mesh = g.GetComponent<TextMesh>();
            Text text = g.GetComponent<Text>();
            Animator anim = g.GetComponent<Animator>();
            if (mesh != null && mesh.text.Length > 0) line += " \"" + mesh.text.Trim().Replace("\n", " / ") + "\"";
            if (text != null && text.text.Length > 0) line += " \"" + text.text.Trim().Replace("\n", " / ") + "\"";
            if (anim != null) line += " status=" + anim.GetInteger("status");
            Console.WriteLine("  " + line);
        }
    }

    /// <summary>Runs one typed command; false when the line is not one.</summary>
    public static bool Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "click" when words.Length >= 2:
                Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                return true;
            case "key" when words.Length == 2 && words[1] == "escape":
                Engine.KeyUp(KeyCode.Escape);
                Engine.Frame();
                return true;
            case "wait" when words.Length == 2:
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "show":
                Show();
                return true;
        }
        Console.WriteLine("Commands: click NAME [N] | key escape | wait SECONDS | show");
        return false;
    }
}
