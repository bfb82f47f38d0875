using System;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Millisecond timers. AddTimer(start, interval, handler[, args]) runs the handler start ms from
/// now, then every interval ms (0 or less: once), until DelTimer(id). Tick, called once a frame
/// by the start code, runs what is due in due order (equal times in the order added). A timer
/// deleted by a handler does not fire again, even if it was due in the same tick; timers added
/// by a handler wait for the next tick. Ids start at 1, so a field left at 0 names no timer.
/// </summary>
public static class TimerHeap
{
    private class Timer
    {
        public uint id;
        public long due;
        public int interval;
        public Action handler;
        public bool deleted;
    }

    private static Stopwatch clock = Stopwatch.StartNew();
    private static PriorityQueue<Timer, (long, uint)> heap = new PriorityQueue<Timer, (long, uint)>();
    private static Dictionary<uint, Timer> timers = new Dictionary<uint, Timer>();
    private static uint lastId = 0;

    public static uint AddTimer(uint start, int interval, Action handler)
    {
        // Socket threads add timers too (NetEvent handlers), so every table access is locked.
        lock (heap)
        {
            Timer timer = new Timer();
            timer.id = ++lastId;
            timer.due = clock.ElapsedMilliseconds + start;
            timer.interval = interval;
            timer.handler = handler;
            timers[timer.id] = timer;
            heap.Enqueue(timer, (timer.due, timer.id));
            return timer.id;
        }
    }

    public static uint AddTimer<T>(uint start, int interval, Action<T> handler, T arg1)
    {
        return AddTimer(start, interval, () => handler(arg1));
    }

    public static uint AddTimer<T, U>(uint start, int interval, Action<T, U> handler, T arg1, U arg2)
    {
        return AddTimer(start, interval, () => handler(arg1, arg2));
    }

    public static void DelTimer(uint id)
    {
        lock (heap)
        {
            Timer timer;
            if (timers.TryGetValue(id, out timer))
            {
                timer.deleted = true;
                timers.Remove(id);
            }
        }
    }

    public static void Tick()
    {
        long now = clock.ElapsedMilliseconds;
        uint lastOldId = lastId;
        List<Timer> repeats = new List<Timer>();
        try
        {
            while (true)
            {
                Timer timer;
                (long, uint) key;
                lock (heap)
                {
                    if (!heap.TryPeek(out timer, out key) || key.Item1 > now || timer.id > lastOldId)
                        break;
                    heap.Dequeue();
                    if (timer.deleted)
                        continue;
                    if (timer.interval > 0)
                    {
                        timer.due += timer.interval;
                        repeats.Add(timer);
                    }
                    else
                    {
                        timers.Remove(timer.id);
                    }
                }
                if (timer.handler != null)
                    timer.handler();
            }
        }
        finally
        {
            // A repeating timer comes back even when a handler threw; it runs again next tick at
            // the earliest.
            lock (heap)
            {
                foreach (Timer timer in repeats)
                {
                    if (!timer.deleted)
                        heap.Enqueue(timer, (timer.due, timer.id));
                }
            }
        }
    }
}
