// Stand-in for the SDKs' own update hooks: a hidden object, kept across loads, that ticks DOTween
// each frame and delivers the ad SDKs' callbacks later in game time.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class StandInDriver : MonoBehaviour
{
    private static StandInDriver _instance;
    private static readonly List<(float from, float seconds, Action action)> _pending = new List<(float, float, Action)>();

    internal static void Ensure()
    {
        if (_instance == null)
        {
            GameObject go = new GameObject("[SDK stand-ins]");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<StandInDriver>();
        }
    }

    /// <summary>
    /// Runs the action after the given seconds of game time, and never before the next frame.
    /// </summary>
    internal static void Later(float seconds, Action action)
    {
        Ensure();
        _pending.Add((Time.time, seconds, action));
    }

    private void Update()
    {
        DG.Tweening.TweenManager.Update(Time.deltaTime);
        foreach (var p in _pending.ToArray())
        {
            if (Time.time > p.from && Time.time >= p.from + p.seconds - 0.0001f)
            {
                _pending.Remove(p);
                p.action();
            }
        }
    }
}
