// Stands in for the Unity player: builds the scene on a data folder, then reads one command a line
// from standard input, does it, and runs a frame after it. See README for the commands.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string dataPath = args.Length > 0 ? Path.GetFullPath(args[0]) : ShippedDataPath();
        Scene.Build(dataPath);
        EngineHost.RunFrame();
        Console.WriteLine("Scene ready on " + dataPath + ". Type a command (show, call, click, type, key, mouse, release, frames).");
        string line;
        while (!Application.IsQuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Commands.Run(line, Console.Out);
            }
        }
        return 0;
    }

    /// <summary>The shipped src/ folder, as Assets/ is in the editor: found above the program's own folder.</summary>
    static string ShippedDataPath()
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string candidate = Path.Combine(dir.FullName, "src");
            if (Directory.Exists(Path.Combine(candidate, "Content")))
            {
                return candidate;
            }
        }
        return Path.Combine(Directory.GetCurrentDirectory(), "src");
    }
}
