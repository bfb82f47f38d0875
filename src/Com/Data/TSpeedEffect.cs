/// <summary>
/// 加速器特效数据配置 ARTS EDITOR 模板
/// </summary>
using System.Collections.Generic;
using Com.Data;

namespace Com.Data
{
    /// <summary>
    /// Rows with randomFlag 1 mark the random speed effect and rows with 0 are fixed effects. The
    /// static helpers scan the shared data dictionary and return the first matching row in
    /// enumeration order.
    /// </summary>
    public class TSpeedEffect: TData<TSpeedEffect>
    {
		public static readonly string fileName = "shine_name";

		#region Property
        private string m_url;
        public string url
        {
            get { return this.m_url; }
            protected set { this.m_url = value; }
        }
        private string m_image;
        public string image
        {
            get { return this.m_image; }
            protected set { this.m_image = value; }
        }
        private int m_randomFlag;
        public int randomFlag
        {
            get { return this.m_randomFlag; }
            protected set { this.m_randomFlag = value; }
        }
		#endregion

		#region Public Method
        /// <summary>
        /// Returns the first row whose randomFlag is 1. If no row has that flag, it returns a new
        /// default instance instead of null, so callers always get an object but its fields are
        /// unset.
        /// </summary>
        public static TSpeedEffect GetRandomItem()
        {
            TSpeedEffect rd=new TSpeedEffect();
            foreach (TSpeedEffect data in TSpeedEffect.data.Values)
            {
                if (data.randomFlag == 1)
                {
                    rd = data;
                    break;
                }
            }
            return rd;
        }
        /// <summary>
        /// Returns true only when the row's randomFlag is exactly 1; 0 or any other value gives
        /// false.
        /// </summary>
        public static bool IsRandomSpeedEffect(int id)
        {
            bool flag = false;
            TSpeedEffect tsed = TSpeedEffect.GetData(id);
            if(tsed.randomFlag==1)
                flag=true;
            return flag;
        }

        /// <summary>
        /// Builds the id list with every row whose randomFlag is 0 first and the random row's id
        /// appended last. For example, rows {1: flag 0, 2: flag 1, 3: flag 0} give [1, 3, 2]. Rows
        /// with any other flag value are left out.
        /// </summary>
        public static List<int> GetAllId()
        {
            List<int> temp = new List<int>();
            foreach (TSpeedEffect data in TSpeedEffect.data.Values)
            {
                if (data.randomFlag == 0)
                    temp.Add(data.id);
            }
            // When no random row exists, GetRandomId returns 0, so the list still ends with an
            // extra entry, 0.
            temp.Add(GetRandomId());
            return temp;
        }

        /// <summary>
        /// Uses the same search as GetRandomItem but returns only the id, and gives 0 when no row
        /// has randomFlag 1.
        /// </summary>
        public static int GetRandomId()
        {
            int curId = 0;
            foreach (TSpeedEffect data in TSpeedEffect.data.Values)
            {
                if (data.randomFlag == 1)
                {
                    curId = data.id;
                    break;
                }
            }
            return curId;
        }
	    #endregion
    }
}
