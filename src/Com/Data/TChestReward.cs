/*
 * Holds chest reward rows from the chest_reward table and looks them up by id. Both lookups scan
 * every row in order and stop at the first row whose id matches.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Data
{
	public class TChestReward : TData<TChestReward>
	{
        public static readonly string fileName = "chest_reward";

        private int _id;
        public int id
        {
            get { return _id; }
            protected set { _id = value; }
        }

        private string _reward_a;
        public string reward_a
        {
            get { return _reward_a; }
            protected set { _reward_a = value; }
        }

        private int _cost;
        public int cost
        {
            get { return _cost; }
            protected set { _cost = value; }
        }

        /// <summary>
        /// Returns the cost of the first row whose id equals the argument, cast to uint, or 0 when
        /// no row matches.
        /// </summary>
        public static uint GetCostByID(uint id)
        {
            uint ret = 0;

            foreach (var item in data.Values)
            {
                if (id == item.id)
                {
                    ret = (uint)item.cost;

                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Splits reward_a on ';' and keeps empty entries, so "a;b;" gives three items, the last
        /// one empty. When no row matches, the result is an empty list rather than null.
        /// </summary>
        public static List<string> GetRewardsByID(uint id)
        {
            List<string> ret = new List<string>();

            foreach (var item in data.Values)
            {
                if (id == item.id)
                {
                    ret = new List<string>(item.reward_a.Split(';'));

                    break;
                }
            }

            return ret;
        }

    }
}
