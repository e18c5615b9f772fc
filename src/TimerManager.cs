using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 定时器管理：按key管理定时器，按游戏时间计时
/// Adding under a key replaces the timer of that key. A broken timer stops counting and never fires
/// unless resumed; a new AddTimer under its key replaces it.
/// </summary>
public class TimerManager : MonoSingleton<TimerManager>
{
    private class Timer
    {
        public float left;
        // Zero for a one-shot timer, else the repeat interval.
        public float interval;
        public Action callback;
        public bool isBreak;
    }

    private Dictionary<string, Timer> m_Timers = new Dictionary<string, Timer>();
    private List<string> m_Keys = new List<string>();

    /// <summary>
    /// duration秒后回调一次
    /// </summary>
    public void AddTimer(string key, float duration, Action callback)
    {
        m_Timers[key] = new Timer { left = duration, callback = callback };
    }

    /// <summary>
    /// 每interval秒回调一次
    /// </summary>
    public void AddTimerRepeat(string key, float interval, Action callback)
    {
        m_Timers[key] = new Timer { left = interval, interval = interval, callback = callback };
    }

    /// <summary>
    /// 中断定时器
    /// </summary>
    public void BreakTimer(string key)
    {
        Timer timer;
        if (m_Timers.TryGetValue(key, out timer))
        {
            timer.isBreak = true;
        }
    }

    /// <summary>
    /// 恢复被中断的定时器
    /// </summary>
    public void ResumeTimer(string key)
    {
        Timer timer;
        if (m_Timers.TryGetValue(key, out timer))
        {
            timer.isBreak = false;
        }
    }

    /// <summary>
    /// 剩余秒数，没有该定时器时为0
    /// </summary>
    public float GetTimerLeft(string key)
    {
        Timer timer;
        if (m_Timers.TryGetValue(key, out timer))
        {
            return Mathf.Max(0, timer.left);
        }
        return 0;
    }

    private void Update()
    {
        // Callbacks may add, replace or break timers, so the keys are copied first and each timer
        // is looked up again before it counts.
        m_Keys.Clear();
        m_Keys.AddRange(m_Timers.Keys);
        for (int i = 0; i < m_Keys.Count; i++)
        {
            Timer timer;
            if (!m_Timers.TryGetValue(m_Keys[i], out timer) || timer.isBreak)
            {
                continue;
            }
            timer.left -= Time.deltaTime;
            if (timer.left > 0)
            {
                continue;
            }
            if (timer.interval > 0)
            {
                timer.left += timer.interval;
            }
            else
            {
                m_Timers.Remove(m_Keys[i]);
            }
            if (timer.callback != null)
            {
                timer.callback();
            }
        }
    }
}
