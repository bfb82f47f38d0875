/*
 * Keeps one combined multicast delegate per event name in a static table. The AddEventListener and
 * RemoveEventListener overloads pass into Add and Remove, which combine the handler into that
 * delegate or strip it out. The TriggerEvent overloads fetch the delegate through Get and invoke
 * it once, so the listeners run in the order they were added. A name whose last listener is
 * removed leaves the table, and triggering it then does nothing.
 */
using System;
using System.Collections.Generic;

namespace DORVOZA.CCHalf.Util
{
    /// <summary>
    /// Events of the half-screen chat by name. All listeners of one name must take the same
    /// argument types; a listener or trigger with other types throws CSEventException.
    /// </summary>
    public static class CSEventDispatcher
    {
        private static Dictionary<string, Delegate> events = new Dictionary<string, Delegate>();

        public static void AddEventListener(string eventType, Action handler)
        {
            Add(eventType, handler);
        }

        public static void AddEventListener<T>(string eventType, Action<T> handler)
        {
            Add(eventType, handler);
        }

        public static void AddEventListener<T1, T2>(string eventType, Action<T1, T2> handler)
        {
            Add(eventType, handler);
        }

        public static void RemoveEventListener(string eventType, Action handler)
        {
            Remove(eventType, handler);
        }

        public static void RemoveEventListener<T>(string eventType, Action<T> handler)
        {
            Remove(eventType, handler);
        }

        public static void RemoveEventListener<T1, T2>(string eventType, Action<T1, T2> handler)
        {
            Remove(eventType, handler);
        }

        public static void TriggerEvent(string eventType)
        {
            Action action = Get<Action>(eventType);
            if (action != null)
                action();
        }

        public static void TriggerEvent<T>(string eventType, T arg)
        {
            Action<T> action = Get<Action<T>>(eventType);
            if (action != null)
                action(arg);
        }

        public static void TriggerEvent<T1, T2>(string eventType, T1 arg1, T2 arg2)
        {
            Action<T1, T2> action = Get<Action<T1, T2>>(eventType);
            if (action != null)
                action(arg1, arg2);
        }

        private static void Add(string eventType, Delegate handler)
        {
            Delegate d;
            // When the name is absent, d stays null and Combine(null, handler) returns the handler
            // itself, so the first listener fixes the type every later one must match. Adding the
            // same handler twice puts it in the invocation list twice, and it then runs twice per
            // trigger.
            if (events.TryGetValue(eventType, out d) && d.GetType() != handler.GetType())
                throw new CSEventException(string.Format("事件{0}的监听类型{1}与已有的{2}不同", eventType, handler.GetType(), d.GetType()));
            events[eventType] = Delegate.Combine(d, handler);
        }

        private static void Remove(string eventType, Delegate handler)
        {
            Delegate d;
            if (events.TryGetValue(eventType, out d))
            {
                // Removing the only listener yields null, which drops the name. Removing a handler
                // that is not in the list leaves d unchanged.
                d = Delegate.Remove(d, handler);
                if (d == null)
                    events.Remove(eventType);
                else
                    events[eventType] = d;
            }
        }

        private static T Get<T>(string eventType) where T : class
        {
            Delegate d;
            // An unknown name returns null, so triggering an event nobody listens to does nothing
            // instead of raising a type error.
            if (!events.TryGetValue(eventType, out d))
                return null;
            // The as cast needs the exact delegate type. For example, listeners added as
            // Action<int> and a trigger passing a long make T Action<long>, so the cast gives null
            // and the call throws.
            T action = d as T;
            if (action == null)
                throw new CSEventException(string.Format("事件{0}的监听类型{1}与触发类型{2}不同", eventType, d.GetType(), typeof(T)));
            return action;
        }
    }
}
