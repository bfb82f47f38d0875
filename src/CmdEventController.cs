/*
 * Maps integer command ids to multicast Action delegates kept in two tables: handlers that stay
 * registered and handlers that run once. TriggerCmd runs both for an id and then drops the
 * one-shot entry. Removal takes a handler out of both tables.
 */
using System;
using System.Collections.Generic;

public class CmdEventController
{
    private Dictionary<int, Delegate> cmdToActions = new Dictionary<int, Delegate>();
    private Dictionary<int, Delegate> cmdToOnceActions = new Dictionary<int, Delegate>();

    public void AddCmdEventListener(int eventType, System.Action handler, bool isOnce = false)
    {
        if (isOnce)
            AddEventListener(cmdToOnceActions, eventType, handler);
        else
            AddEventListener(cmdToActions, eventType, handler);
    }

    private void AddEventListener(Dictionary<int, Delegate> dict, int eventType, System.Action handler)
    {
        if (!dict.ContainsKey(eventType))
        {
            dict.Add(eventType, null);
        }

        // Combining null with a handler yields just that handler, so the null placed above starts
        // the chain. Adding the same handler twice makes it run twice per trigger.
        dict[eventType] = (System.Action)dict[eventType] + handler;
    }

    public void RemoveCmdEventListener(int eventType, Action handler)
    {
        RemoveEventListener(cmdToOnceActions, eventType, handler);
        RemoveEventListener(cmdToActions, eventType, handler);
    }

    private void RemoveEventListener(Dictionary<int, Delegate> dict, int eventType, Action handler)
    {
        if (dict.ContainsKey(eventType))
        {
            // Removing the last handler leaves null under the key rather than deleting the key,
            // and InvokeActions skips null. Only the last matching occurrence is removed.
            dict[eventType] = (System.Action)dict[eventType] - handler;
        }
    }

    public void TriggerCmd(int eventType)
    {
        Delegate d;
        if (cmdToActions.TryGetValue(eventType, out d))
        {
            InvokeActions(d);
        }

        // Persistent handlers run before one-shot ones; the whole one-shot entry is cleared before
        // invoking, so a one-shot listener added by one of them waits for the next trigger.
        if (cmdToOnceActions.TryGetValue(eventType, out d))
        {
            cmdToOnceActions.Remove(eventType);
            InvokeActions(d);
        }
    }

    private void InvokeActions(System.Delegate d)
    {
        if (d == null) return;
        // The loop runs over a snapshot of the invocation list, so handlers added or removed
        // during the loop do not change this run.
        Delegate[] tempActions = d.GetInvocationList();
        for (int i = 0; i < tempActions.Length; i++)
        {
            Action callback = tempActions[i] as Action;
            if (callback != null)
                callback();
        }
    }
}
