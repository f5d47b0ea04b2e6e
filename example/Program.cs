using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start command: sets the host up (save folder from --save DIR, else GAME_SAVE_DIR, else the
/// engine's default), then runs the typed commands from standard input, one a line, until quit, the
/// end of input or the game quitting. Lines starting with # are comments.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        string save = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--save" && i + 1 < args.Length)
                save = args[++i];
            else
            {
                Console.Error.WriteLine("usage: Example [--save DIR]");
                return 2;
            }
        }
        Host.Setup(string.IsNullOrEmpty(save) ? null : Path.GetFullPath(save));

        // Piped input is echoed, so a transcript shows each command before what it printed.
        bool echo = Console.IsInputRedirected;
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            if (echo)
                Console.WriteLine("> " + line);
            if (line == "quit")
                break;
            string result = Host.Execute(line);
            if (result.Length > 0)
                Console.WriteLine(result);
        }
        if (EngineHost.QuitRequested)
            Console.WriteLine("(the game quit)");
        return 0;
    }
}
