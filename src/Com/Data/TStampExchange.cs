/// <summary>
/// 动态表情兑换表 ARTS EDITOR 模板
/// </summary>
using System.Collections.Generic;
using Com.Data;
using UnityEngine;

namespace Com.Data
{
    /// <summary>
    /// Each row ties a list of stamp ids to a ballon value and a list of clothes ids. Lookups
    /// compare the row's own id property.
    /// </summary>
    public class TStampExchange : TData<TStampExchange>
    {
        public static readonly string fileName = "stamp_exchange";

        #region Property
        private int m_id;
        public int id
        {
            get { return this.m_id; }
            protected set { this.m_id = value; }
        }
        private string m_name;
        public string name
        {
            get { return this.m_name; }
            protected set { this.m_name = value; }
        }
        private string m_desc;
        public string desc
        {
            get { return this.m_desc; }
            protected set { this.m_desc = value; }
        }
        private List<int> m_stamps;
        public List<int> stamps
        {
            get { return this.m_stamps; }
            protected set { this.m_stamps = value; }
        }
        private int m_ballon;
        public int ballon
        {
            get { return this.m_ballon; }
            protected set { this.m_ballon = value; }
        }
        private List<int> m_clothes;
        public List<int> clothes
        {
            get { return this.m_clothes; }
            protected set { this.m_clothes = value; }
        }
#region static method
        
        /// <summary>
        /// Returns the shared data dictionary itself, not a copy. Anything a caller adds or removes
        /// changes what every other reader of this table sees.
        /// </summary>
        public static Dictionary<int, TStampExchange> GetStampExcData()
        {
            return data;
        }

        /// <summary>
        /// Returns the matched row's own stamps list object, so changes to it change the table row.
        /// When no row has the id, it returns a new empty list.
        /// </summary>
        public static List<int> GetStampsByID(int id)
        {
            List<int> eqList = new List<int>();
            foreach (TStampExchange tExc in data.Values)
            {
                if (id == tExc.id)
                {
                    eqList = tExc.stamps;
                    break;
                }
            }
            return eqList;
        }

#endregion

#endregion

    }
}
