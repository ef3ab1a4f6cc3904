/*
 * Tests the metrics sender against a local HttpListener, checking the request URL it produces and
 * that failures do not surface as exceptions.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

public class MetricsClientTests
{
    /// <summary>
    /// Binding to port 0 lets the OS pick a free port, which is then released for the test to use.
    /// </summary>
    private static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private static async Task<string> ReceivedUrl(HttpListener listener, string type, string name)
    {
        Task send = MetricsClient.SendMetricAsync(type, name);
        // The response is closed so the pending send can complete before it is awaited.
        HttpListenerContext context = await listener.GetContextAsync();
        context.Response.Close();
        await send;
        return context.Request.RawUrl;
    }

    [Fact]
    public async Task SendsTypeAndNameEscapedAndLeavesOutABlankName()
    {
        int port = FreePort();
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        MetricsClient.ServerUrl = $"http://127.0.0.1:{port}";

        Assert.Equal("/metric?type=hiscores%20lookup&name=Ann%26co", await ReceivedUrl(listener, "hiscores lookup", "Ann&co"));
        // A whitespace-only name is expected to leave the name parameter out entirely.
        Assert.Equal("/metric?type=launcher_closed", await ReceivedUrl(listener, "launcher_closed", "  "));
    }

    [Fact]
    public async Task SwallowsAnUnreachableServerAndAMalformedAddress()
    {
        MetricsClient.ServerUrl = $"http://127.0.0.1:{FreePort()}";
        // A free but unbound port gives a refused connection; the test passes only if nothing is
        // thrown.
        await MetricsClient.SendMetricAsync("launcher_closed");

        MetricsClient.ServerUrl = "not an address";
        await MetricsClient.SendMetricAsync("launcher_closed", "name");
    }
}
