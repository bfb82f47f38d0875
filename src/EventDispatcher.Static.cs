using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide events by name (the strings in GameEvent, NetEvent, UIEvent ...) with 0 to 3 typed
/// arguments. A trigger reaches the listeners whose signature accepts its argument types, so
/// AddEventListener&lt;ulong&gt; hears TriggerEvent(name, someUlong). As in CmdEventController, a
/// trigger works on a snapshot: listeners added or removed by a handler count from the next one.
/// </summary>
public static class EventDispatcher
{
    private static Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    public static void AddEventListener(string eventType, Action handler) { Add(eventType, handler); }
    public static void AddEventListener<T>(string eventType, Action<T> handler) { Add(eventType, handler); }
    public static void AddEventListener<T, U>(string eventType, Action<T, U> handler) { Add(eventType, handler); }
    public static void AddEventListener<T, U, V>(string eventType, Action<T, U, V> handler) { Add(eventType, handler); }

    public static void RemoveEventListener(string eventType, Action handler) { Remove(eventType, handler); }
    public static void RemoveEventListener<T>(string eventType, Action<T> handler) { Remove(eventType, handler); }
    public static void RemoveEventListener<T, U>(string eventType, Action<T, U> handler) { Remove(eventType, handler); }
    public static void RemoveEventListener<T, U, V>(string eventType, Action<T, U, V> handler) { Remove(eventType, handler); }

    public static void TriggerEvent(string eventType)
    {
        foreach (Delegate d in GetListeners(eventType))
        {
            Action callback = d as Action;
            if (callback != null)
                callback();
        }
    }

    public static void TriggerEvent<T>(string eventType, T arg1)
    {
        foreach (Delegate d in GetListeners(eventType))
        {
            Action<T> callback = d as Action<T>;
            if (callback != null)
                callback(arg1);
        }
    }

    public static void TriggerEvent<T, U>(string eventType, T arg1, U arg2)
    {
        foreach (Delegate d in GetListeners(eventType))
        {
            Action<T, U> callback = d as Action<T, U>;
            if (callback != null)
                callback(arg1, arg2);
        }
    }

    public static void TriggerEvent<T, U, V>(string eventType, T arg1, U arg2, V arg3)
    {
        foreach (Delegate d in GetListeners(eventType))
        {
            Action<T, U, V> callback = d as Action<T, U, V>;
            if (callback != null)
                callback(arg1, arg2, arg3);
        }
    }

    // Socket threads trigger NetEvent too, so the table is locked; handlers run outside the lock.
    private static void Add(string eventType, Delegate handler)
    {
        if (eventType == null || handler == null) return;
        lock (listeners)
        {
            List<Delegate> list;
            if (!listeners.TryGetValue(eventType, out list))
            {
                list = new List<Delegate>();
                listeners.Add(eventType, list);
            }
            // Adding the same handler twice makes it run twice per trigger.
            list.Add(handler);
        }
    }

    private static void Remove(string eventType, Delegate handler)
    {
        if (eventType == null) return;
        lock (listeners)
        {
            List<Delegate> list;
            if (listeners.TryGetValue(eventType, out list))
                list.Remove(handler);
        }
    }

    private static Delegate[] GetListeners(string eventType)
    {
        if (eventType == null) return new Delegate[0];
        lock (listeners)
        {
            List<Delegate> list;
            return listeners.TryGetValue(eventType, out list) ? list.ToArray() : new Delegate[0];
        }
    }
}
