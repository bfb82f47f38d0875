/*
 * Maps numeric protocol codes to protocol objects and dispatches received protocols to typed
 * listeners. Factories are registered by ID. Create asks protocolCache for an instance, with
 * CreateProtocol as its creation function, and Dispose hands the instance back under its ID.
 * Listeners are stored as one combined delegate per concrete protocol type. TriggerEvent runs the
 * listeners for an object's runtime type on the main thread and then disposes it. actionList is
 * locked because TriggerEvent is called from the MQTT callback thread while listeners may change
 * elsewhere.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace DORVOZA.Common.Network
{
    /// <summary>
    ///     协议管理类
    /// </summary>
    public class ProtocolMgr
    {
        public static readonly ProtocolMgr Instance;
        private Dictionary<int, IProtocolFactory> protocolFactory = new Dictionary<int, IProtocolFactory>();
        private MultCache<int, IProtocol> protocolCache = new MultCache<int, IProtocol>();
        private Dictionary<Type, Delegate> actionList = new Dictionary<Type, Delegate>();

        static ProtocolMgr()
        {
            Instance = new ProtocolMgr();
        }

        private ProtocolMgr()
        {
            protocolCache.creatFunc = CreateProtocol;
        }

        public void RegisteFactory(IProtocolFactory factory)
        {
            // A second factory with an ID already present is ignored with a warning, and the first
            // one stays.
            if (protocolFactory.ContainsKey(factory.ID))
            {
                Debug.LogWarning("注册相同的工厂方法");
            }
            else
            {
                protocolFactory.Add(factory.ID, factory);
            }
        }

        public void RegisteFactory(IProtocolFactory[] factories)
        {
            foreach (var factory in factories)
            {
                RegisteFactory(factory);
            }
        }

        /// <summary>
        /// 创建协议
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal IProtocol Create(int id)
        {
            return protocolCache.Get(id);
        }

        /// <summary>
        /// 创建协议
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        internal T Create<T>() where T : class, IProtocol, new()
        {
            return protocolCache.Get<T>();
        }

        /// <summary>
        /// 释放协议
        /// </summary>
        /// <param name="protocol"></param>
        public void Dispose(IProtocol protocol)
        {
            protocolCache.Dispose(protocol.ID, protocol);
            protocol = null;
        }

        protected IProtocol CreateProtocol(int id)
        {
            IProtocolFactory factory;
            if (protocolFactory.TryGetValue(id, out factory))
            {
                // Called by protocolCache when it needs a new instance; an unknown id logs a
                // warning and returns null to the cache.
                return factory.Create();
            }
            else
            {
                Debug.LogWarning("找不到相关构造方法");
                return null;
            }
        }

        public void AddListener<TProtocol>(Action<TProtocol> action) where TProtocol : IReceiveProtocol
        {
            Delegate handle;
            lock (actionList)
            if (actionList.TryGetValue(typeof(TProtocol), out handle))
            {
                actionList[typeof(TProtocol)] = (Action<TProtocol>)handle + action;
            }
            else
            {
                actionList.Add(typeof(TProtocol), action);
            }
        }
        public void TriggerEvent(IReceiveProtocol protocol)
        {
            Delegate d;
            bool found;
            lock (actionList)
                found = actionList.TryGetValue(protocol.GetType(), out d);
            if (found)
            {
                //委托放在主线程执行
                ThreadManager.ExecuteOnMainThread(() =>
                {
                    // The protocol is disposed right after its listeners return, so a listener
                    // must not keep the object for later use.
                    d.DynamicInvoke(protocol);
                    protocol.Dispose();
                });
            }
            else
            {
                Debug.LogWarning(protocol.GetType().ToString() + "没有被使用");
            }
        }

        public void RemoveListener<TProtocol>(Action<TProtocol> action) where TProtocol : IReceiveProtocol
        {
            Delegate handle;
            lock (actionList)
            if (actionList.TryGetValue(typeof(TProtocol), out handle))
            {
                Action<TProtocol> remaining = (Action<TProtocol>)handle - action;
                // Delegate subtraction removes the last matching occurrence. When nothing is left
                // the key is dropped, and TriggerEvent then logs the type as unused.
                if (remaining == null)
                    actionList.Remove(typeof(TProtocol));
                else
                    actionList[typeof(TProtocol)] = remaining;
            }
        }
        public void RemoveAllListener()
        {
            // Clears every listener of every type; registered factories are kept.
            lock (actionList)
                actionList.Clear();
        }
    }

    public static class ProtocolTools
    {
        /// <summary>
        /// 释放自己的协议,放回对象池
        /// </summary>
        /// <param name="protocol"></param>
        public static void Dispose(this IProtocol protocol)
        {
            // Lets a protocol return itself to ProtocolMgr.Instance, as TriggerEvent does after
            // dispatch.
            ProtocolMgr.Instance.Dispose(protocol);
        }
    }
}
