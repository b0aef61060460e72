// Stand-in for the game's servers, run by hand: a plain local program on 127.0.0.1 only.
// Usage: GameServer [httpPort gatewayPort gamePort bossPort chatPort] [--replies path/to/replies.json] [--ignore-stdin]
// Defaults: 8082 8102 8103 8104 8105. Prints the gate URL and runs until Ctrl+C or until standard input closes
// (with --ignore-stdin, e.g. when started in the background with no input, only until Ctrl+C or a kill).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int[] ports = { 8082, 8102, 8103, 8104, 8105 };
            string replies = null;
            bool ignoreStdin = false;
            var positional = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--replies" && i + 1 < args.Length) replies = args[++i];
                else if (args[i] == "--ignore-stdin") ignoreStdin = true;
                else if (args[i] == "-h" || args[i] == "--help")
                {
                    Console.WriteLine("usage: GameServer [httpPort gatewayPort gamePort bossPort chatPort] [--replies file] [--ignore-stdin]");
                    return 0;
                }
                else positional.Add(args[i]);
            }
            for (int i = 0; i < positional.Count && i < ports.Length; i++)
            {
                int p;
                if (!int.TryParse(positional[i], NumberStyles.None, CultureInfo.InvariantCulture, out p) || p > 65535)
                {
                    Console.Error.WriteLine("not a port: " + positional[i]);
                    return 2;
                }
                ports[i] = p;
            }

            using (var server = new GameServerStandIn(replies, ports[0], ports[1], ports[2], ports[3], ports[4]))
            {
                server.Start();
                Console.WriteLine("gate URL: " + server.GateUrl);
                var done = new ManualResetEventSlim(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
                var stdin = new Thread(() =>
                {
                    try { while (Console.In.ReadLine() != null) { } } catch (Exception) { }
                    done.Set();
                }) { IsBackground = true };
                if (!ignoreStdin) stdin.Start();
                done.Wait();
                Console.WriteLine("stand-in stopping");
            }
            return 0;
        }
    }
}
