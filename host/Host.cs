// The engine's part, in short: makes the scene, runs its frames and delivers clicks, from typed
// commands. The engine itself is the stand-in in stubs/UnityEngine.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    public static void Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: dotnet run --project host -- LEVEL [BUTTONS]");
            return;
        }

        var scene = Start(args[0], (args.Length > 1) ? args[1] : string.Empty);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "press")
                Press(words[1]);
            else if (words.Length == 2 && words[0] == "run" && int.TryParse(words[1], out var frames))
                Run(frames);
            else if (line.Trim() == "show")
                Console.Write(Show(scene));
            else if (line.Trim().Length > 0)
                Console.WriteLine("commands: press NAME, run N, show");
        }
    }

    /// <summary>
    /// Makes a new scene in place of the last one, and loads the level into it.
    /// </summary>
    public static SceneManager Start(string levelString, string buttonString)
    {
        foreach (var transform in Object.FindObjectsOfType<Transform>())
            Object.Destroy(transform.gameObject);

        var scene = new GameObject("SceneManager").AddComponent<SceneManager>();
        scene.Level.TweenLevel(levelString, buttonString, false);
        return scene;
    }

    /// <summary>
    /// A click on the object of that name.
    /// </summary>
    public static void Press(string name)
    {
        var target = GameObject.Find(name);
        if (target == null)
            Console.WriteLine("no " + name);
        else
            target.SendMessage("OnMouseUpAsButton");
    }

    /// <summary>
    /// Runs frames: FixedUpdate, then Update, of every live behaviour.
    /// </summary>
    public static void Run(int frames)
    {
        for (var i = 0; i < frames; i++)
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var target in Object.FindObjectsOfType<MonoBehaviour>().Select(b => b.gameObject).Distinct())
                    target.SendMessage(message);
    }

    public static string Show(SceneManager scene)
    {
        var lines = new[]
        {
            "view " + scene.CurrentView,
            "run " + (scene.Level.IsSimulating ? "on" : "off"),
            "level " + Serializer.GetStringFromLevel(scene.Level.gameObject),
            "settings " + (scene.SettingsBox.Visible ? "shown" : "hidden")
        }
            .Concat(Object.FindObjectsOfType<Ball>().Select(b => "ball " + b.transform.localPosition))
            .Concat(Object.FindObjectsOfType<TileButton>().Select(b => "button " + b.Tile.GetChar() + " " + b.Count));
        return string.Join(Environment.NewLine, lines) + Environment.NewLine;
    }
}
