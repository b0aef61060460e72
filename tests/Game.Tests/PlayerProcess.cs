using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

/// <summary>The Player run as a user runs it: its own process, its console and its log.</summary>
public sealed class PlayerProcess : IDisposable
{
    readonly Process process;
    readonly StringBuilder log = new StringBuilder(), errors = new StringBuilder();   // errors: the console's error stream alone, a stack's lines together

    public PlayerProcess(string gateUrl)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), gateUrl,
            "--persistent", Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N")) })
            start.ArgumentList.Add(a);
        process = Process.Start(start);
        process.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
        process.ErrorDataReceived += (s, e) => { lock (log) { log.AppendLine(e.Data); errors.AppendLine(e.Data); } };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
    }

    public string Log { get { lock (log) return log.ToString(); } }

    public void Type(string line) { process.StandardInput.WriteLine(line); }

    /// <summary>Asks for the screen every half second until the log holds the text (after the log's first
    /// <paramref name="from"/> chars), for at most a minute, while the Player runs.</summary>
    public bool WaitFor(string text, int from = 0)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (Log.IndexOf(text, from, StringComparison.Ordinal) < 0 && watch.Elapsed < TimeSpan.FromSeconds(60) && !process.HasExited)
        {
            Type("screen");
            Thread.Sleep(500);
        }
        return Log.IndexOf(text, from, StringComparison.Ordinal) >= 0;
    }

    /// <summary>From the login window into the game, as the preset account: the day's card flip first (a card
    /// turned, its close leads home), then the home page, once it takes taps (0.75 s after it has come in).</summary>
    public bool EnterGame()
    {
        if (!WaitFor("FirstLogin_Label_Go_LastSelectedFuName  label: \"Local 1\"")) return false;
        Type("click FirstLogin(Clone)/FirstLogin_Button_Go");
        if (!WaitFor("\nLoginReward(Clone)/login_reward_panel")) return false;
        Type("click LoginReward(Clone)/LoginReward_Btn_DeActive1");
        if (!WaitFor("\nLoginReward(Clone)/LoginReward_DialogCloseBtn")) return false;
        Type("click LoginReward(Clone)/LoginReward_DialogCloseBtn");
        if (!WaitFor("PlayerInfo_Lbl_UserName  label: \"Tester\"")) return false;
        Thread.Sleep(1000);
        return true;
    }

    /// <summary>Quits as the user does and gives the exit code; fails if the Player logged an exception other
    /// than one that holds the expected text.</summary>
    public int Quit(string expected = null)
    {
        Type("quit");
        if (!process.WaitForExit(30000)) process.Kill();
        process.WaitForExit();
        string[] lines;
        lock (log) lines = errors.ToString().Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (!lines[i].StartsWith("Exception: ")) continue;
            string logged = lines[i];
            for (int j = i + 1; j < lines.Length && lines[j].StartsWith("   "); j++) logged += "\n" + lines[j];
            if (expected == null || !logged.Contains(expected)) throw new Xunit.Sdk.XunitException("The Player logged: " + logged);
        }
        return process.ExitCode;
    }

    /// <summary>Waits up to the time given for the Player to end by itself and gives its exit code (null if it runs on).</summary>
    public int? ExitCode(int milliseconds) { return process.WaitForExit(milliseconds) ? process.ExitCode : (int?)null; }

    public void Dispose() { if (!process.HasExited) process.Kill(); process.Dispose(); }
}
