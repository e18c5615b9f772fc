using System;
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
    public GameFixture()
    {
        // No request of an in-process test leaves this machine: the proxy is a closed local port.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
        Environment.SetEnvironmentVariable("https_proxy", "http://127.0.0.1:9");
        Application.persistentDataPath = StartProgram.NewDataFolder();
        new GameObject("GameManager").AddComponent<GameManager>();
        Player.Step(0.5f);
    }
}
