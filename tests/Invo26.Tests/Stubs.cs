using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace Invo26.Tests;

/// <summary>
/// Starts a stand-in of stubs/ on a free port of this machine for the tests, once per run.
/// </summary>
internal static class Stubs
{
    public static readonly string Root = FindRoot();
    static readonly Dictionary<string, int> ports = [];

    static string FindRoot()
    {
        var dir = Path.GetDirectoryName(typeof(Stubs).Assembly.Location)!;
        while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir)!;
        return dir;
    }

    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// The port of the stand-in whose script is stubs/NAME/server.py, started with a fresh state
    /// file of its own.
    /// </summary>
    public static int Start(string name) => Start(name, Path.GetTempFileName(), name);

    /// <summary>
    /// The port of a stand-in started with the data or state file given, once per key.
    /// </summary>
    public static int Start(string name, string file, string key)
    {
        lock (ports)
        {
            if (ports.TryGetValue(key, out int known)) return known;
            int port = FreePort();
            var p = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(Root, "stubs", name, "server.py")}\" {port} \"{file}\"") { UseShellExecute = false })!;
            AppDomain.CurrentDomain.ProcessExit += (_, _) => { try { p.Kill(); } catch { } };
            for (int i = 0; i < 100; i++)
            {
                try { using var c = new TcpClient("localhost", port); break; }
                catch { Thread.Sleep(100); }
            }
            return ports[key] = port;
        }
    }

    public static string LicmgrUrl => $"http://localhost:{Start("licmgr")}/licmgr/api/v2";

    public static string InvoiceServiceUrl => $"https://localhost:{Start("invoice-service")}/publishservice.asmx";
}
