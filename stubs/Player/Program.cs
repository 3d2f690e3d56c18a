// Stand-in for the Unity player: starts on the map scene, runs frames and reads typed commands
// (send, key, wait, tree, get) until the end of input or until the game quits.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs each input line as a command against the stub engine, printing an exception as an error
/// without stopping the loop, and saves PlayerPrefs once input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        Scenes.RegisterPrefabs();
        Engine.buildScene = Scenes.Build;
        Application.LoadLevel("map");
        Engine.Frame();
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int next;
        switch (words.FirstOrDefault())
        {
            case "send":
                if (!Engine.Send(Target(words, out next), words[next], words.Skip(next + 1).ToArray()))
                {
                    Console.WriteLine("Nothing takes " + words[next]);
                }
                Engine.Frame();
                Engine.Frame();
                break;
            case "key":
                Engine.Key(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                break;
            case "wait":
                for (int i = 0; i < Math.Round(float.Parse(words[1]) / Engine.FrameTime); i++)
                {
                    Engine.Frame();
                }
                break;
            case "tree":
                Engine.scene.Where(g => g.transform.parent == null).ToList().ForEach(g => Print(g.transform, ""));
                break;
            case "get":
                Component component = Target(words, out next).components.First(c => c.GetType().Name == words[next]);
                const BindingFlags members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
                FieldInfo field = component.GetType().GetField(words[next + 1], members);
                Console.WriteLine(field != null ? field.GetValue(component) : component.GetType().GetProperty(words[next + 1], members).GetValue(component));
                break;
            default:
                Console.WriteLine("Commands: send OBJECT METHOD [ARG], key KEY, wait SECONDS, tree, get OBJECT COMPONENT MEMBER");
                break;
        }
    }

    /// <summary>
    /// The active object named by the longest run of words from the second on; next is the word
    /// after it.
    /// </summary>
    private static GameObject Target(string[] words, out int next)
    {
        // Longest names are tried first, so with "send Map Button OnClick" the first try is "Map
        // Button" (next = 3) and the method word is "OnClick".
        for (next = words.Length - 1; next > 1; next--)
        {
            GameObject found = GameObject.Find(string.Join(" ", words, 1, next - 1));
            if (found != null)
            {
                return found;
            }
        }
        throw new ArgumentException("no active object named in: " + string.Join(" ", words));
    }

    private static void Print(Transform transform, string indent)
    {
        if (transform.gameObject.activeSelf)
        {
            TextMesh label = transform.GetComponent<TextMesh>();
            Console.WriteLine(indent + transform.gameObject.name + (label != null && label.text != "" ? ": " + label.text : ""));
            transform.children.ForEach(c => Print(c, indent + "  "));
        }
    }
}
