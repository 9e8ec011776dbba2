using System.Diagnostics;

/// <summary>
/// Runs the built host with a command script ("; " between commands) and returns what it prints:
/// on a new PlayerPrefs file that holds the saved lines given, or on the prefs file given.
/// </summary>
static class Game
{
    public static string Run(string script, string prefs = null, string saved = "", string lang = "en_US.UTF-8", int seed = 0)
    {
        if (prefs == null)
        {
            prefs = Path.GetTempFileName();
            File.WriteAllText(prefs, saved);
        }
        var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "example.dll")}\" --prefs \"{prefs}\" --seed {seed}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.Environment["LANG"] = lang;
        start.Environment["LC_ALL"] = lang;
        using Process host = Process.Start(start);
        host.StandardInput.Write(script.Replace("; ", "\n") + "\nquit\n");
        host.StandardInput.Close();
        host.ErrorDataReceived += (_, _) => { };
        host.BeginErrorReadLine();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        return output;
    }
}
