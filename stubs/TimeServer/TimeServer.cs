// Stand-in for the game's time server, which cannot be had: answers
// GET /timer.php?action=getservertime with the current Unix time in seconds, on 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class TimeServer : IDisposable
{
    private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);

    /// <summary>The full address EndGameScript's _url is pointed at.</summary>
    public string Url { get; }

    public TimeServer()
    {
        _listener.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port + "/timer.php?action=getservertime";
        _ = Serve();
    }

    private async Task Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = await _listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string request = await reader.ReadLineAsync();
                while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                bool known = request != null && request.StartsWith("GET /timer.php?action=getservertime ");
                string body = known ? DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString() : "not found";
                string head = (known ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") +
                    "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                byte[] bytes = Encoding.ASCII.GetBytes(head + body);
                await stream.WriteAsync(bytes, 0, bytes.Length);
            }
        }
    }

    public void Dispose()
    {
        _listener.Stop();
    }
}
