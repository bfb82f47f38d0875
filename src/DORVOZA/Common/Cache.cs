/*
 * Pools reusable objects in per-key buckets: Get pops the most recently returned object for a key
 * or falls back to creatFunc, and Dispose pushes an object back for later reuse. The non-generic
 * Cache uses System.Type keys behind one static Instance, pools objects under their type argument
 * and calls ICacheElement.Reset on them before storing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DORVOZA.Common
{
    public class Cache<K, V>
    {
        // 缓存商品数据
        private Dictionary<K, List<V>> cacheData = new Dictionary<K, List<V>>();
        /// <summary>
        /// 创建新对象时做的操作
        /// </summary>
        public Func<K, V> creatFunc;

        public V Get( K key)
        {
            List<V> caches = null;
            if (cacheData.TryGetValue(key, out caches))
            {
                if (caches.Count > 0)
                {
                    // Taking from the end makes removal cheap and hands objects back last-in,
                    // first-out.
                    V value = caches[caches.Count - 1];
                    caches.RemoveAt(caches.Count - 1);
                    return value;
                }
            }
            // Without creatFunc, an empty or unknown bucket yields default(V), which is null for
            // reference types.
            if (creatFunc != null)
                return creatFunc(key);
            else
                return default(V);
        }

        public void Dispose (K key ,V value)
        {
            List<V> caches = null;
            // 尝试获取商品数据，如果没有获取到，则新建一个
            if (!cacheData.TryGetValue(key, out caches))
            {
                caches = new List<V>();
                cacheData.Add(key, caches);
            }
            caches.Add(value);
        }

        public void Clear()
        {
            cacheData.Clear();
        }

        public void Clear(K key)
        {
            List<V> caches = null;
            if (cacheData.TryGetValue(key, out caches))
            {
                // Empties the bucket but keeps the key's list for later Dispose calls, unlike
                // Remove.
                caches.Clear();
            }
        }

        public void Remove(K key)
        {
            cacheData.Remove(key);
        }
    }

    public class Cache : Cache<System.Type, object>
    {
        //单例 
        public static Cache Instance = new Cache();
        private Cache() { }


        // 获得一个指定类的缓存的对象
        public T Get<T>()
        {
            object value = Get(typeof(T));
            return (T)value;
        }

        public void Dispose<T>(T o)
        {
            if (o is ICacheElement)
            {
                ICacheElement element = o as ICacheElement;
                element.Reset();
            }
            // Keyed by typeof(T), the static type argument, so an object passed as its base type
            // is pooled under the base type.
            Dispose(typeof(T), o);
        }
     }
    public interface ICacheElement
    {
        void Reset();
    }
}
