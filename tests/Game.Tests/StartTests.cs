using System.Net;
using System.Net.Sockets;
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
        using (PlayerProcess player = new PlayerProcess("http://127.0.0.1:" + ClosedPort() + "/gate_address?channel="))
        {
            // The code's own retries: failed requests 1.5 s apart, then its no-connection path opens the window.
            Assert.True(player.WaitFor("\nReconnection(Clone)"));
            Assert.Equal(0, player.Quit());
            Assert.Contains("BaseData/LoadConfig.assetbundle loaded", player.Log);
            Assert.Contains("/gate_address?channel=1104 failed", player.Log);
            Assert.DoesNotContain("Exception", player.Log);
        }
    }
}
