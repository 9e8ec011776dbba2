using System.Diagnostics;

/// <summary>Runs the built host on a new PlayerPrefs file with a command script and returns what it prints.</summary>
static class Game
{
    public static string Run(string script, string prefs = null, string lang = "en_US.UTF-8")
    {
        prefs ??= Path.GetTempFileName();
        var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "example.dll")}\" --prefs \"{prefs}\"")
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
