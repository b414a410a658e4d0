using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A temp copy of a data folder with the example's scene built on it.</summary>
public sealed class TestScene : IDisposable
{
    public readonly string DataPath;

    public TestScene(bool withShippedContent = true, Action<string> prepare = null)
    {
        DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        string content = Path.Combine(DataPath, "Content");
        Directory.CreateDirectory(content);
        if (withShippedContent)
        {
            Copy(Path.Combine(ShippedSrc(), "Content"), content);
        }
        prepare?.Invoke(content);
        Scene.Build(DataPath);
        EngineHost.RunFrame();
    }

    public string Content { get { return Path.Combine(DataPath, "Content"); } }

    /// <summary>Runs a command of the example's, as a person types it.</summary>
    public string Run(string line)
    {
        StringWriter output = new StringWriter();
        Commands.Run(line, output);
        return output.ToString();
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Directory.Delete(DataPath, true);
    }

    static string ShippedSrc()
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            if (Directory.Exists(Path.Combine(dir.FullName, "src", "Content")))
            {
                return Path.Combine(dir.FullName, "src");
            }
        }
        throw new DirectoryNotFoundException("src/Content");
    }

    static void Copy(string from, string to)
    {
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
        {
            Directory.CreateDirectory(dir.Replace(from, to));
        }
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            File.Copy(file, file.Replace(from, to));
        }
    }
}
