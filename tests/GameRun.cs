using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game in the host, on an empty save folder unless one is given; the game's output is
/// captured.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly string Folder;
    readonly StringWriter m_out = new StringWriter();
    readonly TextWriter m_console = Console.Out;

    public GameRun(string folder = null)
    {
        Folder = folder ?? Directory.CreateTempSubdirectory("bike-test").FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        Console.SetOut(m_out);
        GameHost.Boot();
    }

    /// <summary>
    /// Runs the command lines and returns what the game printed meanwhile, which must hold no exception.
    /// </summary>
    public string Run(params string[] lines)
    {
        int start = m_out.GetStringBuilder().Length;
        foreach (string line in lines)
            GameHost.Execute(line);
        string output = m_out.GetStringBuilder().ToString(start, m_out.GetStringBuilder().Length - start);
        Assert.DoesNotContain("Exception: ", output);
        return output;
    }

    public string ToLobby()
    {
        return Run("wait 12");
    }

    public void Dispose()
    {
        Console.SetOut(m_console);
    }
}
