/*
 * Describes one row of the VIP reward table, with type, number, name and description set through
 * protected setters, and reports how many rows the inherited data table holds.
 */
using UnityEngine;

namespace Com.Data
{
    public class TVIPReward : TData<TVIPReward>
    {
        public static readonly string fileName = "vip_reward";
        private int _id;
        private int _type;
        private int _number;
        private string _name;
        private string _desc;
        public int id { get => _id; protected set => _id = value; }
        public int type { get => _type; protected set => _type = value; }
        public int number { get => _number; protected set => _number = value; }
        public string name { get => _name; protected set => _name = value; }
        public string desc { get => _desc; protected set => _desc = value; }
        /// <summary>
        /// This is the row count, not the highest id.
        /// </summary>
        public static int GetDataCount()
        {
            return data.Count;
        }
    }
}
