// The start: loads the Title scene, then reads typed commands until the end of input or a quit.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Title");
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Host.Command(line);
        }
        if (Engine.QuitRequested)
        {
            Console.WriteLine("Application quit");
        }
    }
}
