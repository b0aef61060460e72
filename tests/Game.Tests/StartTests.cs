using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

/// <summary>The start as a user runs it: the Player, its console and its log.</summary>
public class StartTests
{
    static int ClosedPort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    [Fact]
    public void WithNoGateThePlayerLoadsTheConfigRetriesAndOpensTheReconnectionWindow()
    {
        string persistent = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"),
            "http://127.0.0.1:" + ClosedPort() + "/gate_address?channel=", "--persistent", persistent })
            start.ArgumentList.Add(a);
        StringBuilder log = new StringBuilder();
        using (Process player = Process.Start(start))
        {
            player.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            player.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            player.BeginOutputReadLine();
            player.BeginErrorReadLine();
            Stopwatch watch = Stopwatch.StartNew();
            // The code's own retries: failed requests 1.5 s apart, then its no-connection path opens the window.
            while (!Contains(log, "\nReconnection(Clone)") && watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                player.StandardInput.WriteLine("screen");
                System.Threading.Thread.Sleep(500);
            }
            player.StandardInput.WriteLine("quit");
            Assert.True(player.WaitForExit(30000));
            Assert.Equal(0, player.ExitCode);
        }
        string text = log.ToString();
        Assert.Contains("BaseData/LoadConfig.assetbundle loaded", text);
        Assert.Contains("/gate_address?channel=1104 failed", text);
        Assert.Contains("\nReconnection(Clone)", text);
        Assert.DoesNotContain("Exception", text);
    }

    static bool Contains(StringBuilder log, string s) { lock (log) return log.ToString().Contains(s); }
}
