/*
 * Friend invite reward rows, each with need_count, ball_reward and candy_reward.
 */
using UnityEngine;

namespace Com.Data
{
	public class TFriendInvite : TData<TFriendInvite>
	{
        public static readonly string fileName = "invite_friends";

        private int _id;
        public int id
        {
            get { return _id; }
            protected set { _id = value; }
        }

        private int _need_count;
        public int need_count
        {
            get { return _need_count; }
            protected set { _need_count = value; }
        }

        private int _ball_reward;
        public int ball_reward
        {
            get { return _ball_reward; }
            protected set { _ball_reward = value; }
        }

        private int _candy_reward;
        public int candy_reward
        {
            get { return _candy_reward; }
            protected set { _candy_reward = value; }
        }

        /// <summary>
        /// Returns the largest row id, starting from 1, so an empty table, or one whose ids are all
        /// below 1, returns 1.
        /// </summary>
        public static int GetMaxLevel()
        {
            int ret = 1;
            foreach (var item in data.Values)
            {
                if (item.id > ret)
                    ret = item.id;
            }
            return ret;
        }
    }
}
