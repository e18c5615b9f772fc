using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Runs the start program (example/) as a child process with a script on standard input, a data
/// folder and the game-server stand-in as its proxy, as README's start command does.
/// </summary>
public static class StartProgram
{
    public static string RepoRoot
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Game.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }
    }

    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Runs the script on a fresh data folder and returns what the program printed.</summary>
    public static string Run(string script, params string[] options)
    {
        return Run(NewDataFolder(), null, script, options);
    }

    /// <summary>Runs the script on the given data folder; serverRoot null means the stand-in server's own files.</summary>
    public static string Run(string dataFolder, string serverRoot, string script, params string[] options)
    {
        string proxy;
        Process server = StartServer(serverRoot ?? Path.Combine(RepoRoot, "stubs/GameServer/root"), out proxy);
        try
        {
            Process game = Start("Example.dll", "\"" + dataFolder + "\" " + string.Join(" ", options), proxy);
            game.StandardInput.Write(script.Replace("\r", "") + "\nquit\n");
            game.StandardInput.Close();
            string output = game.StandardOutput.ReadToEndAsync().Result;
            game.WaitForExit();
            return output;
        }
        finally
        {
            server.Kill();
        }
    }

    /// <summary>Starts the game-server stand-in over the root folder; proxy is its address.</summary>
    public static Process StartServer(string root, out string proxy)
    {
        int port = FreePort();
        proxy = "http://127.0.0.1:" + port;
        Process server = Start("GameServer.dll", port + " \"" + root + "\"", null);
        for (int i = 0; i < 100; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Dispose();
                break;
            }
            catch (SocketException)
            {
                System.Threading.Thread.Sleep(50);
            }
        }
        return server;
    }

    static Process Start(string dll, string arguments, string proxy)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, dll) + "\" " + arguments)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        if (proxy != null)
        {
            info.Environment["http_proxy"] = proxy;
            info.Environment["https_proxy"] = proxy;
        }
        return Process.Start(info);
    }

    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>The screen print that the n-th "screen" command of the script gave (0 is the first).</summary>
    public static string Screen(string output, int n)
    {
        string[] parts = output.Split("> screen\n");
        string part = parts[n + 1];
        int end = part.IndexOf("\n> ");
        return end < 0 ? part : part.Substring(0, end);
    }
}
