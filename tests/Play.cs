using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The engine and the game keep global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the player's part the way the program takes it: a fresh run of the host on its own save
/// folder, typed commands, and the printed screen and log.
/// </summary>
static class Play
{
    // Level 1 (a block between Start and Station1): drag the hook over the block into Station1,
    // hold away from the hook to send the riders, then drag from Station1 into the End.
    public const string Leg1 = "press 2.5 1;move 9 1;move 14 -6;release";
    public const string Send = "press 20 5;wait 6;release";
    public const string Leg2 = "press 16.5 -5;move 28 -12;release";
    public const string SendToEnd = "press 20 5;wait 9;release";

    static StringWriter log = new StringWriter();

    public static string Folder { get; private set; }

    /// <summary>
    /// Everything the game printed (Debug.Log lines) since the run started.
    /// </summary>
    public static string Log => log.ToString();

    /// <summary>
    /// A first run on a new save folder, which holds the given lines as a previous run saved them.
    /// </summary>
    public static void Start(params string[] saved)
    {
        if (Folder != null)
            Directory.Delete(Folder, true);
        Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        if (saved.Length > 0)
            File.WriteAllLines(Path.Combine(Folder, "playerdata.txt"), saved);
        Restart();
    }

    /// <summary>
    /// The program started again on the same save folder, with the process's static state fresh.
    /// </summary>
    public static void Restart()
    {
        StoreStandIn.Pays = false;
        typeof(RateUsPopup).GetField("lastShownLevel", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, -1);
        log = new StringWriter();
        Console.SetOut(log);
        Host.Setup(Folder);
    }

    /// <summary>
    /// A run whose save has levels 0 to n-1 done (3 stars each), at level n opened with Play.
    /// </summary>
    public static void Level(int n, params string[] saved)
    {
        var stars = string.Join(",", Enumerable.Repeat(3, n));
        Start(saved.Concat(new[] { "intlist 0 " + stars, "int install_version 1" }).ToArray());
        Run("wait 2;click playButton;wait 0.5");
    }

    /// <summary>
    /// Seeds the engine's random numbers so that the game's next draw of one of three (a booster)
    /// gives the index asked for.
    /// </summary>
    public static void Draw(int index)
    {
        int seed = Enumerable.Range(0, 100).First(s => { UnityEngine.Random.InitState(s); return UnityEngine.Random.Range(0, 3) == index; });
        UnityEngine.Random.InitState(seed);
    }

    /// <summary>
    /// Typed commands, one a line or several joined by ';'; each must be taken without complaint.
    /// </summary>
    public static void Run(params string[] commands)
    {
        foreach (var command in commands.SelectMany(c => c.Split(';')))
        {
            var answer = Host.Execute(command);
            Assert.True(answer == "", command + ": " + answer);
        }
    }

    /// <summary>
    /// Runs the commands, then returns the printed screen.
    /// </summary>
    public static string Show(params string[] commands)
    {
        Run(commands);
        return Host.Execute("show");
    }

    /// <summary>
    /// The screen's line that starts with the given words ("" when there is none).
    /// </summary>
    public static string Line(string screen, string start)
    {
        return screen.Split('\n').FirstOrDefault(l => l.StartsWith(start)) ?? "";
    }

    /// <summary>
    /// The number that the pattern's group catches on the screen, e.g. Number(s, "riders (\\d+)").
    /// </summary>
    public static int Number(string screen, string pattern)
    {
        var m = Regex.Match(screen, pattern);
        Assert.True(m.Success, "no " + pattern + " in:\n" + screen);
        return int.Parse(m.Groups[1].Value);
    }

    /// <summary>
    /// A point as the screen prints it, e.g. "(2,-0.5)".
    /// </summary>
    public static string P(Vector2 v)
    {
        // Adding 0 turns a rounded -0 into 0.
        return FormattableString.Invariant($"({Math.Round(v.x, 2) + 0:0.##},{Math.Round(v.y, 2) + 0:0.##})");
    }

    /// <summary>
    /// The points "(x,y)" printed on a line of the screen, in order.
    /// </summary>
    public static Vector2[] Points(string line)
    {
        return Regex.Matches(line, @"\((-?[\d.]+),(-?[\d.]+)\)")
            .Select(m => new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)))
            .ToArray();
    }

    /// <summary>
    /// A fresh run whose scene is made by build, as a scene of the project would be.
    /// </summary>
    public static void Scene(Action build)
    {
        Start();
        EngineHost.RegisterScene("Test", build);
        EngineHost.LoadScene("Test");
    }
}
