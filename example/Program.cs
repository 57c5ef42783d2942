// The engine's part: loads the game's scene, runs frames and delivers the player's input, one command a line
// from standard input; after each command it prints the screen, every active text as "name: text".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>Runs one command: wait SECONDS, tap NAME, drag X1 Y1 X2 Y2 SECONDS. Returns what went wrong, or null.</summary>
    public static string Execute(string line)
    {
        var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
        switch (words[0])
        {
            case "wait" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
                Engine.RunSeconds(numbers[0]);
                return null;
            case "tap" when words.Length == 2:
                return Tap(words[1]);
            case "drag" when numbers.Length == 5 && !numbers.Any(float.IsNaN):
                Drag(new Vector2(numbers[0], numbers[1]), new Vector2(numbers[2], numbers[3]), numbers[4]);
                return null;
            default:
                return "unknown command: " + line;
        }
    }

    /// <summary>A press on the active UI object of that name, then one frame.</summary>
    public static string Tap(string name)
    {
        var target = GameObject.Find(name);
        if (target == null) return "no active object named " + name;
        foreach (var handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
        foreach (var button in target.GetComponents<Button>()) button.onClick.Invoke();
        Engine.Frame();
        return null;
    }

    /// <summary>The mouse pressed at from, moved to to over the seconds, then released.</summary>
    public static void Drag(Vector2 from, Vector2 to, float seconds)
    {
        Input.mousePosition = from;
        Input.SetMouseButton(0, true);
        Engine.Frame();
        int frames = Math.Max(1, Mathf.RoundToInt(seconds / Engine.FrameTime));
        for (int i = 1; i <= frames; i++)
        {
            Input.mousePosition = Vector2.Lerp(from, to, (float)i / frames);
            Engine.Frame();
        }
        Input.SetMouseButton(0, false);
        Engine.Frame();
    }

    /// <summary>Every active Text and TextMesh as "name: text".</summary>
    public static List<string> Screen()
    {
        return UnityEngine.Object.FindObjectsOfType<Component>()
            .Where(c => c is Text || c is TextMesh)
            .Select(c => c.name + ": " + ((c as Text)?.text ?? (c as TextMesh)?.text))
            .ToList();
    }
}

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        GameScene.Load();
        Engine.Frame();
        PrintScreen();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            var problem = Commands.Execute(line);
            if (problem != null) Console.WriteLine(problem);
            PrintScreen();
        }
    }

    private static void PrintScreen()
    {
        Console.WriteLine("--- screen ---");
        foreach (var line in Commands.Screen()) Console.WriteLine(line);
    }
}
