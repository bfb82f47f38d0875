/*
 * Holds rows of the VIP level table: an id, an inclusive experience range in exp (index 0 is the
 * minimum, index 1 the maximum) and a focus limit. The three static helpers map an experience
 * total to a level by scanning the inherited data table by keys 1 through data.Count in order. The
 * first row whose range holds the value wins, and the scan assumes those keys exist without gaps.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Data
{
    public class TVIPLevel : TData<TVIPLevel>
    {
        public static readonly string fileName = "vip_level";
        private int _id;
        private List<int> _exp;
        private int _focus_limit;
        public int id { get => _id; protected set => _id = value; }
        public List<int> exp { get => _exp; protected set => _exp = value; }
        public int focus_limit { get => _focus_limit; protected set => _focus_limit = value; }
        /// <summary>
        /// Gives the fraction of the matched level's maximum, for example exp 150 in range [100,
        /// 200] gives 0.75. When no range matches, the top level's row is used.
        /// </summary>
        public static float GetExpRate(uint exp)
        {
            float rate = 0;
            uint id = 0;
            for (int level = 1; level <= data.Count; level++)
            {
                if (exp >= data[level].exp[0] && exp <= data[level].exp[1])
                {
                    id = (uint)data[level].id;
                    break;
                }
            }
            // With exp 250 and a top maximum of 200, the fallback gives 1.25, so the rate is not
            // capped at 1.
            if (id == 0)
                id = (uint)data[data.Count].id;
            rate = (float)exp / data[(int)id].exp[1];
            return rate;
        }
        public static string GetExpStr(uint exp)
        {
            string str = "";
            uint id = 0;
            for (int level = 1; level <= data.Count; level++)
            {
                if (exp >= data[level].exp[0] && exp <= data[level].exp[1])
                {
                    id = (uint)data[level].id;
                    break;
                }
            }
            if (id == 0)
                id = (uint)data[data.Count].id;
            // Same lookup and fallback as GetExpRate; exp 150 against a maximum of 200 gives
            // "150/200".
            str = exp + "/" + data[(int)id].exp[1];
            return str;
        }
        public static uint GetLevelByExp(uint exp)
        {
            uint level = 0;
            for (int i = 1; i <= data.Count; i++)
            {
                if (exp >= data[i].exp[0] && exp <= data[i].exp[1])
                {
                    level = (uint)data[i].id;
                    break;
                }
            }
            // Unlike the two helpers above, there is no fallback here: 0 means no range held exp.
            return level;
        }
    }
}
