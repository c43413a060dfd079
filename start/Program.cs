// The start: the host's part. It builds the scenes, clicks their buttons, feeds typed input in and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Maps a one-word command to the click handler for the button object of that name. Command
    /// first looks the object up in the current scene, so a known word whose button is not on
    /// screen is refused without a click.
    /// </summary>
    static Dictionary<string, Action<GameObject>> buttons = new()
    {
        ["start"] = button => button.GetComponent<StartGame>().Startting(),
        ["quit"] = button => button.GetComponent<QuitGame>().QuitTheGame(),
        ["retry"] = button => button.GetComponent<RetryGame>().Retry(),
    };

    /// <summary>
    /// Reads lines until the quit button sets Application.hasQuit or input ends, and prints each
    /// command's answer.
    /// </summary>
    public static void Main()
    {
        Begin();
        Console.Write(Screen());
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
            Console.Write(Command(line));
    }

    public static void Begin()
    {
        // List order is the build index, so Load(0) opens Menu, and LoadScene by name finds its
        // index here.
        Engine.scenes = new() { ("Menu", Menu), ("Game", Game), ("EndGame", EndGame) };
        Engine.Load(0);
    }

    public static string Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && buttons.TryGetValue(words[0], out var click))
        {
            var button = Engine.objects.Find(o => o.name == words[0]);
            if (button == null) return $"This screen has no {words[0]} button\n";
            click(button);
            // The click may only request a scene. Frame loads that scene at its end, so the screen
            // printed after "start" already lists the Game objects.
            Engine.Frame();
        }
        else if (words.Length == 4 && words[0] == "move" && float.TryParse(words[1], out var h)
            && float.TryParse(words[2], out var v) && int.TryParse(words[3], out var frames))
        {
            // Axes are held within -1..1 for the given number of frames. For example, "move 2 0.5
            // 16" holds Horizontal 1 and Vertical 0.5 for sixteen frames, one second of game time.
            Input.axes["Horizontal"] = Math.Clamp(h, -1, 1);
            Input.axes["Vertical"] = Math.Clamp(v, -1, 1);
            // A frame count of zero or less runs no frame.
            for (; frames > 0; frames--) Engine.Frame();
            // Axes return to zero so that frames run by later clicks see no movement.
            Input.axes["Horizontal"] = Input.axes["Vertical"] = 0;
        }
        else if (words.Length == 3 && words[0] == "mouse" && float.TryParse(words[1], out var x) && float.TryParse(words[2], out var y))
            Input.mousePosition = new Vector3(x, y, 0);
        else return $"Unknown command: {line}\n";
        return Screen();
    }

    /// <summary>
    /// Gives one line per object: its name, its position to two decimals and its Text if it has
    /// one. TrimEnd drops the trailing space left by objects without text.
    /// </summary>
    static string Screen() => string.Concat(Engine.objects.Select(o =>
        $"{o.name} {o.transform.position} {o.GetComponent<Text>()?.text}".TrimEnd() + "\n"));

    static List<GameObject> Menu() => new() { With<StartGame>("start"), With<QuitGame>("quit") };

    static List<GameObject> Game()
    {
        var player = With<Collider>("Player");
        player.tag = "Player";
        player.AddComponent<InputHandler>();
        var movement = player.AddComponent<TopDownPlayerMovement>();
        Set(movement, "moveSpeed", 5f);
        Set(movement, "rotateSpeed", 15f);
        var camera = new GameObject("Camera") { transform = { position = new Vector3(0, 10, -8) } };
        camera.AddComponent<PlayerFollow>().PlayerTransform = player.transform;
        // The dog is a template. It is left out of the returned list and appears only through the
        // spawner's Instantiate copies.
        var dog = With<Collider>("Dog");
        dog.AddComponent<Pickup>();
        dog.AddComponent<CollectDog>();
        // Point 0 is the reference point, under the player's start; dogs go to the others.
        var points = new[] { (0, 0), (6, 6), (-6, 6), (0, -6) }
            .Select((p, i) => new GameObject("Spawn " + i) { transform = { position = new Vector3(p.Item1, 0, p.Item2) } }).ToList();
        var spawner = With<Spawns>("Spawner");
        var spawns = spawner.GetComponent<Spawns>();
        Set(spawns, "dog", new[] { dog });
        Set(spawns, "spawnPos", points.Select(o => o.transform).ToArray());
        var score = With<Text>("Score");
        score.AddComponent<ScoringSystem>().scoreText = score;
        var timer = With<Text>("Timer");
        timer.AddComponent<Timer>().textDisplay = timer;
        // The spawn points go last, in order Spawn 0 to 3, so the tests can skip Spawn 0 by
        // position.
        return new List<GameObject> { player, camera, spawner, score, timer }.Concat(points).ToList();
    }

    static List<GameObject> EndGame()
    {
        var score = With<Text>("Score");
        score.AddComponent<ScoreToScene>().scoreText = score;
        return new() { score, With<RetryGame>("retry"), With<QuitGame>("quit") };
    }

    /// <summary>
    /// A misspelt field name makes GetField in Set return null, and the call then throws.
    /// </summary>
    static GameObject With<T>(string name) where T : Component, new()
    {
        var o = new GameObject(name);
        o.AddComponent<T>();
        return o;
    }

    // Serialized private fields are set by name, as a scene file sets them.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
