/// <summary>
/// 寻宝等级表 ARTS EDITOR 模板
/// </summary>
using System.Collections.Generic;
using Com.Data;
using UnityEngine;

namespace Com.Data
{
    /// <summary>
    /// Each row gives a treasure level (id), the experience value stored for it, and the list of
    /// special ids unlocked at that level.
    /// </summary>
    public class TTreasureLevel : TData<TTreasureLevel>
    {
        public static readonly string fileName = "treasure_house_level";

        #region Property
        private int m_id;
        public int id
        {
            get { return this.m_id; }
            protected set { this.m_id = value; }
        }
        private int m_exp;
        public int exp
        {
            get { return this.m_exp; }
            protected set { this.m_exp = value; }
        }
        private List<int> m_special_id;
        public List<int> special_id
        {
            get { return this.m_special_id; }
            protected set { this.m_special_id = value; }
        }
        #endregion

        #region Public method

        /// <summary>
        /// Returns the matched row's own special_id list object, so changes to it change the table.
        /// An unknown level gives a new empty list.
        /// </summary>
        public static List<int> GetPicIdListByLevel(int id)
        {
            List<int> tList = new List<int>();
            foreach(TTreasureLevel lTLevel in TTreasureLevel.data.Values)
            {
                if (lTLevel.id == id)
                {
                    tList = lTLevel.special_id;
                    break;
                }
            }
            return tList;
        }

        /// <summary>
        /// 通过等级和经验计算当前等级进度百分比（ingui专属）
        /// </summary>
        /// <param name="level">当前等级</param>
        /// <param name="exp">当前经验</param>
        public static float GetLevelRate(byte level, uint exp)
        {
            // Finds the exp of the row for this level and of the row for level - 1 in one pass. A
            // level with no row keeps 0. For level 0, the previous level is looked up as -1.
            float resultExp = 0;
            int levelExp=0;
            int lastLevelExp=0;
            foreach (TTreasureLevel tTLevel in TTreasureLevel.data.Values)
            {
                // This check runs at the top of the next iteration, so the scan stops one row
                // after both values are found. If either stored exp is 0, the scan runs to the
                // end.
                if(levelExp>0&&lastLevelExp>0){
                    break;
                }
                if(tTLevel.id==level){
                    levelExp=tTLevel.exp;
                }else if(tTLevel.id ==level-1){
                    lastLevelExp=tTLevel.exp;
                }
            }
            // Returns 0 when both values are equal, including when neither row was found. This
            // also avoids dividing by zero.
            if(levelExp==lastLevelExp){
                return 0;
            }
            // exp is uint and lastLevelExp is int, so the subtraction is done as long. For
            // example, last level 100, this level 300 and exp 200 give 100 / 200 = 0.5. If the
            // previous row is missing, the rate becomes exp / levelExp.
            resultExp=(float)(exp-lastLevelExp)/(float)(levelExp-lastLevelExp);
            // Experience beyond this level's value is capped at 1. For example, exp 400 with 100
            // and 300 gives 1.5, which becomes 1.
            if(resultExp>1){
                resultExp=1;
            }
            return resultExp;
        }
        
        /// <summary>
        /// Returns the largest exp value in the table, or 0 when the table is empty or no exp value
        /// is positive.
        /// </summary>
        public static int GetMaxExp()
        {
            int maxExp = 0;
            foreach (TTreasureLevel tTLevel in TTreasureLevel.data.Values)
            {
                if(tTLevel.exp>maxExp){
                    maxExp = tTLevel.exp;
                }
            }
            return maxExp;
        }

        #endregion
    }
}
