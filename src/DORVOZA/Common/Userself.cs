/*
 * Represents the current user as a single instance, which the private constructor keeps from being
 * created elsewhere, and reports changes in horn count through an event.
 */
using System;

namespace DORVOZA.Common
{
    /// <summary>
    /// 本身用户模型
    /// </summary>
    public class Userself : User
    {
        public static readonly Userself Instance = new Userself();
        /// <summary>
        /// 用户喇叭的数量
        /// </summary>
        private int hornCount;
        public int HornCount {
            get {
                return hornCount;
            }
            set {
                // The event only fires on an actual change: setting 3 when the count is 3 does
                // nothing, while setting 5 raises it with 5.
                if (hornCount != value) {
                    hornCount = value;
                    if (onHornCountUpdate != null) {
                        onHornCountUpdate(hornCount);
                    }
                }
            }
        }
        // 喇叭数量发生变化事件，第一个参数：新的喇叭数量
        public event Action<int> onHornCountUpdate;
        private Userself() { }
    }
}
