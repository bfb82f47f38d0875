/*
 * Family level table in which each row's id is a level, with member_count_limit and
 * add_level_need_cup.
 */
using UnityEngine;

namespace Com.Data
{
	public class TFamily : TData<TFamily>
	{
        public static readonly string fileName = "family";

        private int _id;
        public int id
        {
            get { return _id; }
            protected set { _id = value; }
        }

        private int _member_count_limit;
        public int member_count_limit
        {
            get { return _member_count_limit; }
            protected set { _member_count_limit = value; }
        }

        private int _add_level_need_cup;
        public int add_level_need_cup
        {
            get { return _add_level_need_cup; }
            protected set { _add_level_need_cup = value; }
        }

        /// <summary>
        /// Returns member_count_limit of the row whose id equals level. When no row matches, it
        /// falls back to 120.
        /// </summary>
        public static int GetFamilyLimit(uint level)
        {
            int ret = 120;
            foreach (var info in data.Values)
            {
                if (level == info.id)
                {
                    ret = info.member_count_limit;
                    break;
                }
            }
            return ret;
        }
    }
}
