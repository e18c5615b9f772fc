// Stand-in for the in-game log viewer "Reporter": keeps every log line and prints them on doShow.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    private readonly List<string> _lines = new List<string>();

    private void Awake()
    {
        Application.logMessageReceived += OnLog;
    }

    private void OnDestroy()
    {
        Application.logMessageReceived -= OnLog;
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        _lines.Add("[" + type + "] " + condition);
    }

    public void doShow()
    {
        Console.WriteLine("Reporter: " + _lines.Count + " log lines");
        foreach (string line in _lines)
        {
            Console.WriteLine("Reporter " + line);
        }
    }
}
