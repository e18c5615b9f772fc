/*
 * A singleton event hub keyed by string. Parameterless CallBack listeners and typed CallBack<T>
 * listeners are stored together in one list per key. Broadcast walks that list and invokes only
 * the delegates that match the form being broadcast. Every method first calls CheckEventsDic,
 * which creates an empty list for an unseen key so the indexing that follows cannot throw.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameEventSystem
{
    public class GameEventCentre : Singleton<GameEventCentre>, IGameEventCentre
    {
        /// <summary>
        /// Save all events and handlers your defined for launching event.
        /// </summary>
        private static Dictionary<string, List<System.Delegate>> _EventsDic =
            new Dictionary<string, List<System.Delegate>>();

        private static void CheckEventsDic(string type)
        {
            CheckEventsDic(type, null);
        }

        /// <summary>
        /// A duplicate is only logged, and the caller still adds it, so that delegate runs twice
        /// per broadcast.
        /// </summary>
        private static void CheckEventsDic(string type, System.Delegate callback)
        {
            if (!_EventsDic.ContainsKey(type))
            {
                _EventsDic.Add(type, new List<System.Delegate>());
            }
            if (null != callback && _EventsDic[type].Contains(callback))
            {
                DebugTools.LogNormal("Your try to add same delegate " + callback, Color.red);
            }
        }

        public void AddListener(string key, CallBack callback)
        {
            CheckEventsDic(key, callback);
            _EventsDic[key].Add(callback);
        }

        public void AddListener<T>(string key, CallBack<T> callback) where T : IGameEventArgs
        {
            CheckEventsDic(key, callback);
            _EventsDic[key].Add(callback);
        }

        public void RemoveAllListeners(string key)
        {
            CheckEventsDic(key);
            _EventsDic[key].Clear();
        }

        public void RemoveListener(string key, CallBack arg)
        {
            CheckEventsDic(key);
            // List.Remove drops only the first equal delegate; removing a delegate that was never
            // added does nothing.
            _EventsDic[key].Remove(arg);
        }

        public void RemoveListener<T>(string key, CallBack<T> arg) where T : IGameEventArgs
        {
            CheckEventsDic(key);
            _EventsDic[key].Remove(arg);
        }

        public void Broadcast(string key)
        {
            CheckEventsDic(key);
            // If a listener adds or removes a listener on the same key while this loop runs, the
            // list enumerator throws InvalidOperationException.
            foreach (var arg in _EventsDic[key])
            {
                if (arg is CallBack)
                {
                    (arg as CallBack).Invoke();
                }
            }
        }

        public void Broadcast<T>(string key, T arg)
        {
            CheckEventsDic(key);
            foreach (var t in _EventsDic[key])
            {
                // The type test uses the T inferred at the call site, so a typed listener
                // registered for a different CallBack type is skipped.
                if (t is CallBack<T>)
                {
                    (t as CallBack<T>).Invoke(arg);
                }
            }
        }
    }
}
