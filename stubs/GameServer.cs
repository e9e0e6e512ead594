// Stand-in for the game's server: Member.jsp?p=23&nickname=…&highscore=… registers a nickname and
// answers {"sp_rtn":"1"}, or {"sp_rtn":"0"} when it is taken. It listens on 127.0.0.1 at a free port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class GameServer : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly HashSet<string> nicknames = new HashSet<string>();

    public GameServer()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public string Url { get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; } }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (SocketException) { return; }
            catch (ObjectDisposedException) { return; }
            using (client) Answer(client.GetStream());
        }
    }

    void Answer(Stream stream)
    {
        var reader = new StreamReader(stream, Encoding.ASCII);
        string[] request = (reader.ReadLine() ?? "").Split(' ');
        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
        string target = request.Length > 1 ? request[1] : "/";
        int q = target.IndexOf('?');
        string path = q < 0 ? target : target.Substring(0, q);
        var query = (q < 0 ? "" : target.Substring(q + 1)).Split('&').Select(p => p.Split(new[] { '=' }, 2))
            .Where(p => p.Length == 2).GroupBy(p => WebUtility.UrlDecode(p[0])).ToDictionary(g => g.Key, g => WebUtility.UrlDecode(g.First()[1]));
        string status = "404 Not Found", body = "";
        if (path == "/Member.jsp" && query.TryGetValue("p", out var p23) && p23 == "23" && query.TryGetValue("nickname", out var nickname))
        {
            bool added;
            lock (nicknames) added = nicknames.Add(nickname);
            status = "200 OK";
            body = added ? "{\"sp_rtn\":\"1\"}" : "{\"sp_rtn\":\"0\"}";
        }
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
        stream.Write(bytes, 0, bytes.Length);
    }

    public void Dispose() { listener.Stop(); }
}
