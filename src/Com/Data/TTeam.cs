/// <summary>
/// 
/// ARTS EDITOR 模板
/// </summary>
using System.Collections.Generic;
using Com.Data;
using UnityEngine;

namespace Com.Data
{
    /// <summary>
    /// Each row pairs a member resource id (res) with a leader resource id (leader_res).
    /// </summary>
    public class TTeam : TData<TTeam>
    {
        public static readonly string fileName = "team";

        #region Property

        private int m_res;
        public int res
        {   
            get { return this.m_res; }
            protected set { this.m_res = value; }
        }
        private int m_leader_res;
        public int leader_res
        {
            get { return this.m_leader_res; }
            protected set { this.m_leader_res = value; }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// 获得队伍配置列表
        ///  返回去重后的队员与队长配置id
        /// </summary>
        public static List<int> GetTeamCfgList()
        {
            // Collects unique ids in first-seen order, taking res before leader_res for each row.
            // For example, rows (5, 9) and (5, 7) give [5, 9, 7]. Contains searches the list
            // linearly, so the cost grows with the square of the row count.
            List<int> cfgList = new List<int>();
            foreach (TTeam tTeam in TTeam.data.Values)
            {
                if (!cfgList.Contains(tTeam.res))
                {
                    cfgList.Add(tTeam.res);
                }
                if (!cfgList.Contains(tTeam.leader_res))
                {
                    cfgList.Add(tTeam.leader_res);
                }
            }
            return cfgList;
        }
        #endregion
    }
}
