/*
 * Runs the game without an engine window. The flags and the data folder are applied before
 * GameManager is created, because its Awake starts every manager at once and reads saves from the
 * persistent-data folder. Each input line is then echoed with a "> " prefix and dispatched by its
 * first word to Player. Missing numeric arguments fall back to defaults. When input ends, the
 * program behaves as on quit, so Player.Leave runs either way.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the engine player's part. It sets the persistent-data folder, creates the object
/// that holds GameManager (the game's start), then reads player commands from standard input.
/// Usage: Example [dataFolder] [--offline] [--no-ads]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The default folder when no positional argument is given: .game-data under the user's
        // profile folder.
        string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
        foreach (string arg in args)
        {
            if (arg == "--offline")
            {
                Application.internetReachability = NetworkReachability.NotReachable;
            }
            else if (arg == "--no-ads")
            {
                StandInAds.NoFill = true;
            }
            else
            {
                // Any argument that is not a flag is taken as the folder; with several, the last
                // one wins.
                dataFolder = arg;
            }
        }
        Directory.CreateDirectory(dataFolder);
        // Stored as an absolute path, so later paths built on it do not depend on the working
        // directory.
        Application.persistentDataPath = Path.GetFullPath(dataFolder);

        // Created only after the flags and folder are set, since GameManager.Awake loads bundles
        // and saves straight away.
        new GameObject("GameManager").AddComponent<GameManager>();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries keeps repeated spaces from shifting argument positions; a blank
            // line gives no words and is skipped without an echo.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            switch (words[0])
            {
                case "step":
                    Player.Step(Number(words, 1, 1f));
                    break;
                case "click":
                    // An empty name is passed when none is given; the returned flag alone decides
                    // whether the message below prints.
                    if (!Player.Click(words.Length > 1 ? words[1] : ""))
                    {
                        Console.WriteLine("no active node " + (words.Length > 1 ? words[1] : ""));
                    }
                    break;
                case "tap":
                    Player.Tap(Number(words, 1, 0f), Number(words, 2, 0f));
                    break;
                case "drag":
                    // The fifth number defaults to 0.3, while the four before it default to 0.
                    Player.Drag(Number(words, 1, 0f), Number(words, 2, 0f), Number(words, 3, 0f), Number(words, 4, 0f), Number(words, 5, 0.3f));
                    break;
                case "key":
                    Player.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    break;
                case "pause":
                    Player.Pause(Number(words, 1, 1f));
                    break;
                case "screen":
                    Console.Write(Player.PrintScreen());
                    break;
                case "quit":
                    Player.Leave();
                    // Returns at once, so the Leave after the loop does not run a second time.
                    return;
                default:
                    Console.WriteLine("unknown command " + words[0]);
                    break;
            }
        }
        // Reached when standard input ends, as with a piped script that has no quit line.
        Player.Leave();
    }

    static float Number(string[] words, int index, float fallback)
    {
        // The invariant culture makes "0.5" parse the same under any locale; an index past the end
        // gives the fallback, so "step" alone steps 1.
        return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : fallback;
    }
}
