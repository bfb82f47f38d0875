/*
 * Pools objects that expose an ID, keeping two indexes, one by key and one by runtime type, whose
 * entries for a new bucket share one list. An object returned with either Dispose overload can
 * then come back from Get(key) or Get<T>(). Get(key) pops the newest object or falls back to
 * creatFunc, while Get<T>() reads only the type index and otherwise constructs a new T.
 */
using System.Collections.Generic;

namespace DORVOZA.Common
{
    public interface IMultCacheItem<K>
    {
        K ID { get; }
    }

    /// <summary>
    /// 同类型 多个缓存种类
    /// </summary>
    public class MultCache<K, V> where V : IMultCacheItem<K>
    {
        // 缓存集合
        private Dictionary<K, List<V>> cacheData = new Dictionary<K, List<V>>();
        /// <summary>
        /// Shares its List instances with cacheData, so popping or clearing through one index shows
        /// through the other.
        /// </summary>
        private Dictionary<System.Type, List<V>> cacheDataT = new Dictionary<System.Type, List<V>>();

        /// <summary>
        /// 创建新对象时做的操作
        /// </summary>
        public System.Func<K, V> creatFunc;

        public V Get(K key)
        {
            List<V> caches = null;
            if (cacheData.TryGetValue(key, out caches))
            {
                if (caches.Count > 0)
                {
                    V value = caches[caches.Count - 1];
                    caches.RemoveAt(caches.Count - 1);
                    return value;
                }
            }
            if (creatFunc != null)
                return creatFunc(key);
            else
                return default(V);
        }
        public T Get<T>() where T : class, V, new()
        {
            List<V> caches = null;
            if (cacheDataT.TryGetValue(typeof(T), out caches))
            {
                if (caches.Count > 0)
                {
                    V value = caches[caches.Count - 1];
                    // Only the newest item is checked: if it is not a T, a fresh T is built even
                    // when older items would match, and creatFunc is never used here.
                    if (value is T)
                    {
                        caches.RemoveAt(caches.Count - 1);
                        return (T)value;
                    }
                }
            }
            return System.Activator.CreateInstance<T>();
        }
        public void Dispose(K key, V obj)
        {
            List<V> caches = null;
            // 尝试获取商品数据，如果没有获取到，则新建一个
            if (!cacheData.TryGetValue(key, out caches))
            {
                caches = new List<V>();
                cacheData.Add(key, caches);
                // A new bucket is registered under both the key and obj's runtime type; a type
                // left behind by Remove(key) now maps to the new bucket.
                cacheDataT[obj.GetType()] = caches;
            }
            caches.Add(obj);
        }
        public void Dispose(V obj)
        {
            List<V> caches = null;
            // 尝试获取商品数据，如果没有获取到，则新建一个
            if (!cacheDataT.TryGetValue(obj.GetType(), out caches))
            {
                caches = new List<V>();
                // Dictionary.Add throws if obj.ID already owns a bucket while the type has none.
                cacheData.Add(obj.ID, caches);
                cacheDataT.Add(obj.GetType(), caches);
            }
            caches.Add(obj);
        }
        public void Clear()
        {
            cacheData.Clear();
            cacheDataT.Clear();
        }

        public void Clear(K key)
        {
            List<V> caches = null;
            if (cacheData.TryGetValue(key, out caches))
            {
                // The list is shared, so the type index sees it empty too.
                caches.Clear();
            }
        }

        public void Remove(K key)
        {
            // Drops only the key index; a type entry still holds the list for Get<T>().
            cacheData.Remove(key);
        }
    }
}
