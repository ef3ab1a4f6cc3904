/*
 * Sends one event to the metrics server as an HTTP GET with the escaped type and optional name in
 * the query; the response is ignored and any exception is swallowed, so callers never see a
 * failure.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

public static class MetricsClient
{
    private static readonly HttpClient client = new HttpClient();

    /// <summary>The metrics server's address; a test points it at this machine.</summary>
    public static string ServerUrl { get; set; } = "http://203.0.113.10:5000";

    public static async Task SendMetricAsync(string type, string name = null)
    {
        try
        {
            string url = $"{ServerUrl}/metric?type={Uri.EscapeDataString(type)}";
            // A null, empty or whitespace-only name is left out of the query entirely.
            if (!string.IsNullOrWhiteSpace(name))
                url += $"&name={Uri.EscapeDataString(name)}";

            await client.GetAsync(url);
        }
        catch (Exception)
        {
            // Silent fail
        }
    }
}
