using System;
using System.Collections.Generic;

/// <summary>
/// Hands queued items to the handler one at a time: the next item goes out only after the
/// handler's work calls End (e.g. when the red packet it showed closes).
/// </summary>
public class ProduceQueue<T>
{
    private Queue<T> queue = new Queue<T>();
    private Action<T> handler;
    private bool isBusy;

    public ProduceQueue(Action<T> handler)
    {
        this.handler = handler;
    }

    public void Enqueue(T item)
    {
        queue.Enqueue(item);
        if (!isBusy) Next();
    }

    public void End()
    {
        isBusy = false;
        Next();
    }

    /// <summary>Drops waiting items; the next Enqueue goes out at once.</summary>
    public void Clear()
    {
        queue.Clear();
        isBusy = false;
    }

    private void Next()
    {
        if (queue.Count == 0) return;
        isBusy = true;
        handler(queue.Dequeue());
    }
}
