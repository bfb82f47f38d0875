/*
 * Keeps a pool of reusable objects of one type. CreateObject reuses a returned instance when one
 * is waiting, and otherwise clones the prefab given to the constructor. DeleteObject resets an
 * instance and pools it.
 */
using System.Collections.Generic;

namespace DORVOZA.CCHalf.UI
{
    /// <summary>
    /// 泛型工厂类
    /// </summary>
    public class CSFactory<T> where T : CSFactoryInterface<T>
    {
        private T prefab = default(T);
        private List<T> rest = new List<T>();

        public CSFactory(T sourcePrefab)
        {
            prefab = sourcePrefab;
        }

        /// <summary>
        /// 根据泛型类  生产对象
        /// </summary>
        public virtual T CreateObject()
        {
            T obj;
            if (rest.Count > 0)
            {
                // Takes from the end of the list, so the most recently returned object is reused
                // first.
                int last = rest.Count - 1;
                obj = rest[last];
                rest.RemoveAt(last);
            }
            else obj = prefab.Clone();
            return obj;
        }

        /// <summary>
        /// 删除泛型对象
        /// </summary>
        public virtual void DeleteObject(T go)
        {
            go.Reset();
            rest.Add(go);
        }
    }
}
