/*
 * Runs work on the .NET thread pool, counting running jobs against a limit of ten, and hands
 * completions back to Unity's main thread through a locked queue that Update drains each frame.
 * The static constructor hooks Update into Main's update event, so Main.Instance must exist the
 * first time this class is used, or queued main-thread actions never run. Jobs over the limit wait
 * in UnexecuteAction, and a coroutine on Main starts at most one of them per second as slots free
 * up.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Threading;

namespace DORVOZA.Common
{
    public static class ThreadManager
    {
        private const int MaxThreadNum = 10;
        private static readonly Queue<Action> actionsOnMainThread = new Queue<Action>();
        private static int CurrentThreadNum = 0;
        private static Queue<WaitCallback> UnexecuteAction = new Queue<WaitCallback>();

        static ThreadManager()
        {
            if(Main.Instance)
            {
                Main.Instance.ExecuteOnUpdate += Update;
                Main.Instance.ExecuteOnDestroy += OnDestroy;
            }
        }

        private static void Update()
        {
            while (true)
            {
                Action act;
                lock (actionsOnMainThread)
                {
                    // The lock covers only the dequeue, so an action can enqueue more work without
                    // deadlocking, and such work runs in the same loop.
                    if (actionsOnMainThread.Count == 0) break;
                    act = actionsOnMainThread.Dequeue();
                }
                if (act != null)
                    act();
            }
        }

        /// <summary>
        /// The queue is locked, and pool threads call this from onDone.
        /// </summary>
        public static void ExecuteOnMainThread(Action action)
        {
            if (action != null)
            {
                lock (actionsOnMainThread)
                {
                    actionsOnMainThread.Enqueue(action);
                }
            }
        }

        /// <summary>
        /// This overload does not use the queue: it starts a coroutine on Main that calls action
        /// after waitSeconds of scaled game time.
        /// </summary>
        public static Coroutine ExecuteOnMainThread(Action action, float waitSeconds)
        {
            return Main.Instance.StartCoroutine(WaitSeconds(action, waitSeconds));
        }

        private static IEnumerator WaitSeconds(Action action, float waitSeconds)
        {
            yield return new WaitForSeconds(waitSeconds);
            action();
        }

        /// <summary>
        /// Returns null and runs nothing when Main.Instance is missing.
        /// </summary>
        public static Coroutine StartCoroutine(IEnumerator func)
        {
            if (Main.Instance != null)
            {
                return Main.Instance.StartCoroutine(func);
            }
            return null;
        }

        public static void StopCoroutine(Coroutine cor)
        {
            if (cor != null && Main.Instance != null)
                Main.Instance.StopCoroutine(cor);
        }

        public static void StopCoroutine(IEnumerator func)
        {
            if (func != null && Main.Instance != null)
                Main.Instance.StopCoroutine(func);
        }

        /// <summary>
        /// 封装线程可以超出10个时处理：会启动一个协程，每隔一秒取消息队列中的第一个处理
        /// </summary>
        /// <param name="threadAction"></param>
        /// <param name="onDone"></param>
        public static void ExecuteOnThreadPool(Action threadAction, Action onDone = null)
        {
            if (threadAction == null) return;
            // The wrapper runs threadAction on a pool thread and queues onDone for the main thread
            // only when threadAction returns normally.
            WaitCallback waitCallback = (o) =>
            {
                try
                {
                    Action mainThreadAction = null;
                    threadAction();
                    if (onDone != null)
                    {
                        if (mainThreadAction == null)
                            mainThreadAction = () => { onDone(); };
                        ExecuteOnMainThread(mainThreadAction);
                    }
                }
                finally
                {
                    // Decremented after the work ends. If threadAction throws, the slot is
                    // still released.
                    Interlocked.Decrement(ref CurrentThreadNum);
                }
            };

            // With ten jobs running, the eleventh waits in the queue, and only the first waiting
            // job starts the controller coroutine, since later ones see a count above one.
            if (CurrentThreadNum < MaxThreadNum)
            {
                Interlocked.Increment(ref CurrentThreadNum);
                ThreadPool.QueueUserWorkItem(waitCallback);
            }
            else
            {
                UnexecuteAction.Enqueue(waitCallback);
                if (UnexecuteAction.Count == 1) StartCoroutine(ThreadController());
            }
        }

        static IEnumerator ThreadController()
        {
            // Checks once per second, so a backlog of five waiting jobs takes at least four
            // seconds to start even when slots are free.
            while (UnexecuteAction.Count > 0)
            {
                if (CurrentThreadNum < MaxThreadNum)
                {
                    Interlocked.Increment(ref CurrentThreadNum);
                    WaitCallback waitCallback = UnexecuteAction.Dequeue();
                    ThreadPool.QueueUserWorkItem(waitCallback);
                }
                yield return new WaitForSeconds(1);
            }
        }

        static void OnDestroy()
        {

        }
    }
}
