// Stand-in for the game's HTTP servers (the time services TimeHelp asks and the version and data
// servers). A small HTTP proxy on 127.0.0.1: the game's runs point http_proxy and https_proxy at it, so
// no request leaves this machine. Usage: GameServer <port> <rootFolder>
// The time URLs get the current Unix time in seconds, unless the root folder holds a file for them; any
// other URL gets the file <rootFolder>/<host>/<path>, else 404. CONNECT (https) is refused.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class GameServer
{
    static readonly string[] TimeUrls =
    {
        "time-server.example/time.php",
        "api.m.taobao.com/rest/api3.do",
        "www.time.ac.cn/timeflash.asp",
    };

    public static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        string root = Path.GetFullPath(args[1]);
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("GameServer on 127.0.0.1:" + port + " serving " + root);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client, root));
        }
    }

    static void Serve(TcpClient client, string root)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine() ?? "";
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            string[] parts = requestLine.Split(' ');
            string status = "404 Not Found";
            byte[] body = new byte[0];
            Uri uri;
            if (parts.Length < 2 || parts[0] == "CONNECT" || !Uri.TryCreate(parts[1], UriKind.Absolute, out uri))
            {
                status = "405 Method Not Allowed";
            }
            else if (Array.IndexOf(TimeUrls, uri.Host + uri.AbsolutePath) >= 0 && !File.Exists(Path.Combine(root, uri.Host + uri.AbsolutePath)))
            {
                status = "200 OK";
                body = Encoding.ASCII.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
            }
            else
            {
                string file = Path.GetFullPath(Path.Combine(root, uri.Host + uri.AbsolutePath));
                if (File.Exists(file))
                {
                    status = "200 OK";
                    body = File.ReadAllBytes(file);
                }
            }
            Console.WriteLine(requestLine + " -> " + status);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
