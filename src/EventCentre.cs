/*
 * Static facade over one shared event centre. Each enum event type is converted to its string
 * name, so listeners and broadcasts meet on the same key.
 */
using UnityEngine;
using GameEventSystem;

public class EventCentre
{
    // 事件中心，由泛型子类继承实现
    private static IGameEventCentre eventCentre = new GameEventCentre();

    public static void AddListener(GameEventType eventType, CallBack callBack) {
        eventCentre.AddListener(eventType.ToString(), callBack);
    }

    public static void AddListener<T>(GameEventType eventType, CallBack<T> callBack) where T : IGameEventArgs {
        eventCentre.AddListener<T>(eventType.ToString(), callBack);
    }

    /// <summary>
    /// Only the argument-less callback kind can be removed through this facade.
    /// </summary>
    public static void RemoveListener(GameEventType eventType, CallBack callBack) {
        eventCentre.RemoveListener(eventType.ToString(), callBack);
    }

    public static void Broadcast(GameEventType eventType) {
        eventCentre.Broadcast(eventType.ToString());
    }

    public static void Broadcast<T>(GameEventType eventType,T arg) where T : IGameEventArgs {
        eventCentre.Broadcast<T>(eventType.ToString(), arg);
    }
}
