using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests that run the game in this process share one engine (single-threaded and static), so they run
/// one at a time in this collection, over a game started once as the start program does.
/// </summary>
[CollectionDefinition("engine")]
public class EngineCollection : ICollectionFixture<GameFixture>
{
}

public class GameFixture
{
    public static string ServerRoot;

    public GameFixture()
    {
        // No request of an in-process test leaves this machine: the proxy is the game-server
        // stand-in, over a folder of its own that tests may fill.
        ServerRoot = StartProgram.NewDataFolder();
        string proxy;
        Process server = StartProgram.StartServer(ServerRoot, out proxy);
        AppDomain.CurrentDomain.ProcessExit += (sender, args) => server.Kill();
        Environment.SetEnvironmentVariable("http_proxy", proxy);
        Environment.SetEnvironmentVariable("https_proxy", proxy);
        Application.persistentDataPath = StartProgram.NewDataFolder();
        new GameObject("GameManager").AddComponent<GameManager>();
        Player.Step(0.5f);
    }
}
