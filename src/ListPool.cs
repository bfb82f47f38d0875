using System.Collections.Generic;

/// <summary>
/// 对象池系统
/// 被写来提高性能。对象池是一种非常有效的内存管理系统。\n
/// 使用对象池你可以无分配使用对象。从池中获取对象，使用它，\n
/// 然后释放而不用给系统带来任何垃圾。\n
/// Usually you should pool most of the things in your project using these \n
/// pools - but theme used the most are Path, List\n
/// /// </summary>
/// 
 public static class ListPool<T> {
    /// <summary>Internal pool</summary>
    static readonly List<List<T>> pool = new List<List<T>> ();
    /// <summary>
    /// inPool is only ever removed from here, never added to, so it is always empty.
    /// </summary>
    static readonly HashSet<List<T>> inPool = new HashSet<List<T>> ();

    /** Search length in the pool for lists with a large capacity */
    const int MaxCapacitySearchLength = 8;

    /// <summary>
    /// Claim a list.
    /// </summary>
    public static List<T> Claim () {
        lock ( pool ) {
            if ( pool.Count > 0 ) {
                var ls = pool[pool.Count - 1];
                pool.RemoveAt (pool.Count-1);
                inPool.Remove (ls);
                return ls;
            }
            return new List<T>();
        }
    }
	public static List<T> Claim (int capacity) {
		lock ( pool ) {
			List<T> last = null;
			int lastIndex = -1;
			// Only the last 8 lists are scanned. If none has the capacity, the largest one seen is
			// grown instead of allocating a new list.
			for ( int i = 0; i < pool.Count && i < MaxCapacitySearchLength; i++ ) {
				var ls = pool[pool.Count-1-i];

				if ( ls.Capacity >= capacity ) {
					pool.RemoveAt (pool.Count-1-i);
					inPool.Remove (ls);
					return ls;
				}
				if ( last == null || ls.Capacity > last.Capacity ) {
					last = ls;
					lastIndex = pool.Count-1-i;
				}
			}

			if ( last == null ) {
				last = new List<T>(capacity);
			} else {
				last.Capacity = capacity;
				// The chosen slot is overwritten with the last entry before the last entry is
				// removed. This avoids shifting the list but changes the order of the pool.
				pool[lastIndex] = pool[pool.Count-1];
				pool.RemoveAt (pool.Count-1);
				inPool.Remove (last);
			}
			return last;
		}
	}

	public static void Warmup (int count, int size) {
		lock ( pool) {
			var arr = new List<T>[count];

			for ( int i = 0; i < count; i++ ) arr[i] = ListPool<T>.Claim(size);
			// Claiming all the lists before releasing any makes Warmup create count separate lists
			// instead of reusing a single one.
			for ( int i = 0; i < count; i++ ) ListPool<T>.Release(arr[i]);
		}
	}
	/// <summary>
	/// Release the specified list.
	/// </summary>
	/// <param name="list">List.</param>
	public static void Release (List<T> list) {
        // Release adds the list without checking for duplicates, so releasing the same list twice
        // lets two callers claim it later.
        list.Clear ();
        lock ( pool ) {
            pool.Add(list);
        }
    }
    public static void Clear()
    {
        lock (pool)
        {
            pool.Clear();
        }
    }

    public static int GetSize()
    {
        // This is read without the lock, so the value can be stale while other threads use the
        // pool.
        return pool.Count;
    }

}
