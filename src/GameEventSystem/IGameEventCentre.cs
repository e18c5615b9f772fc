/*
 * Declares a string-keyed event hub where listeners are added per key, broadcast to, and removed.
 * A listener takes either no argument or one typed argument.
 */
using UnityEngine;
namespace GameEventSystem
{
    public delegate void CallBack();
    public delegate void CallBack<T>(T arg);

    public interface IGameEventCentre
    {
        void AddListener(string key, CallBack callback);

        void AddListener<T>(string key, CallBack<T> callback) where T : IGameEventArgs;

        void Broadcast(string key);

        /// <summary>
        /// Broadcast&lt;T&gt; places no IGameEventArgs constraint on T, unlike AddListener&lt;T&gt;
        /// and RemoveListener&lt;T&gt;.
        /// </summary>
        void Broadcast<T>(string key, T arg);

        void RemoveAllListeners(string key);

        void RemoveListener(string key, CallBack arg);

        void RemoveListener<T>(string key, CallBack<T> arg) where T : IGameEventArgs;
    }
}
