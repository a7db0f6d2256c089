using System.Diagnostics;
using Xunit;

// The stand-in's state is global, as Unity's is, so every test starts the host afresh, one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host with a seed and a PlayerPrefs file, types commands and returns what it printed.</summary>
sealed class HostRun : IDisposable
{
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), $"prefs-{Guid.NewGuid():N}.json");

    public string Run(string commands, int seed = 1)
    {
        string host = Path.Combine(AppContext.BaseDirectory, "Host.dll");
        var start = new ProcessStartInfo("dotnet", $"\"{host}\" --seed {seed}")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        start.Environment["PLAYERPREFS_FILE"] = Prefs;
        using Process p = Process.Start(start);
        Task<string> error = p.StandardError.ReadToEndAsync();
        Task<string> output = p.StandardOutput.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("\r", ""));
        p.StandardInput.Close();
        Assert.True(p.WaitForExit(120_000), "the host did not end");
        Assert.DoesNotContain("exception", error.Result);
        return output.Result;
    }

    /// <summary>The lines of the last screen command's output.</summary>
    public static string[] LastScreen(string output) =>
        output.Substring(output.LastIndexOf("scene ", StringComparison.Ordinal)).Split('\n', StringSplitOptions.RemoveEmptyEntries);

    public void Dispose() => File.Delete(Prefs);
}
