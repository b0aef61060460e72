using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

/// <summary>
/// One started game for a collection, as the Player starts it: the server stand-in on free ports, the
/// scene, and the engine loop stepped by the tests. The game keeps its state in static singletons, so
/// the jobs of a collection run in order on it.
/// </summary>
public sealed class GameFixture : IDisposable
{
    public readonly GameServerStandIn Server = new GameServerStandIn();
    readonly ExceptionLog exceptions = new ExceptionLog(Console.Error);

    public GameFixture()
    {
        Console.SetError(exceptions);
        // The test thread stands in for the engine's main thread but is one of the pool's; the sockets' callbacks
        // (and a connect the main thread waits for) need pool threads of their own at once, as on a device.
        ThreadPool.SetMinThreads(Math.Max(16, Environment.ProcessorCount), Math.Max(16, Environment.ProcessorCount));
        Server.Log = s => Console.WriteLine("server: " + s);
        DateTime start = DateTime.UtcNow;
        Server.EnergyNow = () => start.AddSeconds(Time.time);   // the energy comes back on the game's clock, as the client counts it
        Server.Start();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        Engine.Reset();
        Scene.Load(Server.GateUrl);
    }

    /// <summary>Steps frames of 0.05 s (with a moment for the sockets) until the condition holds, for at most the given game
    /// seconds, and at least 15 s of the machine's time where the condition waits for a reply (a loaded machine's sockets).</summary>
    public bool StepUntil(Func<bool> condition, float seconds = 60f)
    {
        System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
        for (float t = 0; t < seconds || (seconds >= 60f && watch.Elapsed.TotalSeconds < 15); t += 0.05f)
        {
            if (condition()) return true;
            Engine.Step(0.05f);
            Thread.Sleep(2);
        }
        return condition();
    }

    public void Step(float seconds) { StepUntil(() => false, seconds); }

    public static bool Shown(string path) { return Device.Find(path) != null; }

    /// <summary>Waits until the window is shown once (an earlier copy may still be closing) and has started.</summary>
    public bool Opened(string window)
    {
        bool once = StepUntil(() => GameObject.all.Count(g => g.name == window && g.activeInHierarchy && g.transform.parent == null) == 1);
        Step(0.1f);
        return once;
    }

    public static string Label(string path)
    {
        GameObject go = Device.Find(path);
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    /// <summary>The text of the tip on show, or null.</summary>
    public static string Tip() { return Label("Tips(Clone)/Tips_Lbl_Txt"); }

    /// <summary>Taps the object at the path, as the Player's click does; false if nothing active is there.</summary>
    public static bool Click(string path) { return Device.Click(path); }

    public static void Type(string path, string text) { Assert.True(Device.Type(path, text), path); }

    public List<ReceivedRequest> Sent(int cmd) { return Server.ReceivedOf(cmd); }

    /// <summary>Fails if the engine has logged an exception since the last check, other than one that holds the
    /// expected text (a job that expects one says which); called at each job's end.</summary>
    public void NoException(string expected = null)
    {
        string[] logged = exceptions.Take();
        string unexpected = logged.FirstOrDefault(e => expected == null || !e.Contains(expected));
        if (unexpected != null) throw new XunitException("The engine logged: " + unexpected);
        if (expected != null && logged.Length == 0) throw new XunitException("No exception was logged: " + expected);
    }

    public void Dispose() { Application.Quit(); Server.Dispose(); }
}

/// <summary>The error console, keeping each exception the engine logs (Debug.LogException writes "Exception: ...").</summary>
sealed class ExceptionLog : TextWriter
{
    readonly TextWriter console;
    readonly List<string> logged = new List<string>();

    public ExceptionLog(TextWriter console) { this.console = console; }
    public override Encoding Encoding { get { return console.Encoding; } }
    public override void Write(char value) { console.Write(value); }
    public override void WriteLine(string value)
    {
        lock (logged) if (value != null && value.StartsWith("Exception: ")) logged.Add(value);
        console.WriteLine(value);
    }
    public string[] Take() { lock (logged) { string[] all = logged.ToArray(); logged.Clear(); return all; } }
}

/// <summary>Runs a class's tests in the order of their names (Job1..., Job2..., ...).</summary>
public sealed class ByName : ITestCaseOrderer
{
    public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
    {
        return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
    }
}
