/*
 * Gives each row type a cached table that maps id to row and is loaded on first use, plus static
 * lookups over it. Static fields exist once per closed generic type, so every T has its own table
 * and id list.
 */
using System.Collections.Generic;
namespace Com.Data{
public abstract class TData<T> : TData where T : TData<T>, new()
{
    protected static List<int> idList = new List<int>();

    private static Dictionary<int, T> _data = null;

    protected static Dictionary<int, T> data
    {
        get
        {
            // Until TDataController finishes initialising, a fresh empty map is returned and
            // nothing is cached. The first access after initialisation then triggers the load.
            if (!TDataController.Instance.isInitedData)
                return new Dictionary<int, T>();
            if (_data == null)
            {
                _data = GetDataMap<T>();
                foreach (int id in _data.Keys)
                {
                    idList.Add(id);
                }
            }

            return _data;
        }
        set { _data = value; }
    }

    public static T GetData(int id)
    {
        if (data.ContainsKey(id))
            return data[id];
        // Unknown ids give null rather than throwing.
        return null;
    }

    public static List<int> GetIdList()
    {
        // Returns the shared list itself, which stays empty until data has been read once.
        return idList;
    }

    public static bool Contains(int id)
    {
        if (data == null)
        {
            OutLog.Error(null, "TData.data is null:id=" + id);
            return false;
        }
        return data.ContainsKey(id);
    }
}
}
