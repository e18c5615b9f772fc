using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 协程管理：按key启动与停止协程，同一key下可有多个协程
/// A routine may remove its own key while it runs; it then stops at its next yield. Finished
/// routines are forgotten.
/// </summary>
public class CoroutineManager : MonoSingleton<CoroutineManager>
{
    private class Entry
    {
        public string key;
        public Coroutine coroutine;
        public bool stopped;
    }

    private List<Entry> m_Entries = new List<Entry>();

    public void AddCoroutine(string key, IEnumerator routine)
    {
        Entry entry = new Entry { key = key };
        m_Entries.Add(entry);
        entry.coroutine = StartCoroutine(Run(entry, routine));
    }

    public void RemoveCoroutine(string key)
    {
        for (int i = m_Entries.Count - 1; i >= 0; i--)
        {
            Entry entry = m_Entries[i];
            if (entry.key != key)
            {
                continue;
            }
            entry.stopped = true;
            m_Entries.RemoveAt(i);
            if (entry.coroutine != null)
            {
                StopCoroutine(entry.coroutine);
            }
        }
    }

    /// <summary>
    /// Steps the routine itself, so stopping this one coroutine stops the routine with it.
    /// </summary>
    private IEnumerator Run(Entry entry, IEnumerator routine)
    {
        while (!entry.stopped && routine.MoveNext())
        {
            if (entry.stopped)
            {
                yield break;
            }
            yield return routine.Current;
        }
        entry.stopped = true;
        m_Entries.Remove(entry);
    }
}
