using System;

namespace DORVOZA.Common
{
    /// <summary>
    /// 用户模型
    /// </summary>
    public class User
    {
        //用户的基础信息
        public IUserBase UserBase { get; set; }
        /// <summary>
        /// 用户的标签ID
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// 用户是否在线
        /// </summary>
        public bool IsOnline { get; set; }
        /// <summary>
        /// 用户的距离位置，与自身的距离位置
        /// </summary>
        public string Distance { get; set; }
        /// <summary>
        /// Counts are kept as the strings received rather than as numbers.
        /// </summary>
        public string FollowNum { get; set; }
        public string FansNum { get; set; }
        public string UpNum { get; set; }
        public string BlackNum { get; set; }
        public string EnemyNum { get; set; }
        #region Action
        /// <summary>
        /// 是否已经关注此用户（自身的操作）
        /// </summary>
        public bool Followed { get; set; }
        /// <summary>
        /// 是否已经拉黑此用户（自身的操作）
        /// </summary>
        public bool Blacked { get; set; }
        /// <summary>
        /// 是否已经赞此用户（自身的操作）
        /// </summary>
        public bool Upped { get; set; }

        /// <summary>
        /// 用户是否是敌人
        /// </summary>
        public bool IsEnemy { get; set; }
        #endregion
    }
}
