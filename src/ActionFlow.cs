/*
 * Runs queued actions one at a time, each after its own event fires. Only the current step's event
 * has a listener, and handling that event runs the action and then arms the next step.
 */
using System.Collections.Generic;

public class ActionFlow
{
    private List<System.Action> actions = new List<System.Action>();
    private List<string> events = new List<string>();
    private int index = 0;

    public void AddAction(string eventType, System.Action action)
    {
        actions.Add(action);
        events.Add(eventType);

        // This is true when the flow has run out of steps and is waiting on this new one. For
        // example, index is 2 after two actions ran and this is the third action added.
        if (actions.Count == index + 1) AddEventListener();
    }

    public void Stop()
    {
        if (index < events.Count) EventDispatcher.RemoveEventListener(events[index], EventHandle);
    }

    void AddEventListener()
    {
        EventDispatcher.AddEventListener(events[index], EventHandle);
    }

    void EventHandle()
    {
        EventDispatcher.RemoveEventListener(events[index], EventHandle);
        System.Action action = actions[index];
        action();

        NextAction();
    }

    void NextAction()
    {
        index++;
        if (index < actions.Count) AddEventListener();
    }
}
