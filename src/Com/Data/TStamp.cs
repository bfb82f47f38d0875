/// <summary>
/// 动态表情数据 ARTS EDITOR 模板
/// </summary>
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using Com.Game.Behavior.Model;

namespace Com.Data
{
    /// <summary>
    /// Each row places a stamp by page and index and names its picture and sprite. The static
    /// helpers scan the shared data dictionary and wrap matching rows in StampData objects for
    /// other code to use.
    /// </summary>
    public class TStamp : TData<TStamp>
    {
        public static readonly string fileName = "stamp";

        #region Property
        private string m_name;
        public string name
        {
            get { return this.m_name; }
            protected set { this.m_name = value; }
        }
        private string m_desc;
        public string desc
        {
            get { return this.m_desc; }
            protected set { this.m_desc = value; }
        }
        private int m_page;
        public int page
        {
            get { return this.m_page; }
            protected set { this.m_page = value; }
        }
        private int m_index;
        public int index
        {
            get { return this.m_index; }
            protected set { this.m_index = value; }
        }
        private string m_piture;
        public string piture
        {
            get { return this.m_piture; }
            protected set { this.m_piture = value; }
        }
        private string m_url;
        public string url
        {
            get { return this.m_url; }
            protected set { this.m_url = value; }
        }
        private string m_spriteName;
        public string spriteName
        {
            get { return this.m_spriteName; }
            protected set { this.m_spriteName = value; }
        }

        #region static method

        /// <summary>
        /// Returns the number of loaded rows, including rows whose fields are empty.
        /// </summary>
        public static int GetStampCount()
        {
            return data.Count;
        }

        /// <summary>
        /// Builds a new dictionary on each call, so callers can change it without touching the
        /// table. Each entry is keyed by the row's own id field, not by its key in data.
        /// </summary>
        public static Dictionary<uint,StampData> GetAllStamps()
        {
            Dictionary<uint,StampData> sData = new Dictionary<uint,StampData>();
            foreach (TStamp tStamp in data.Values)
            {
                // The id is cast to uint, so a negative id wraps around; for example, -1 becomes
                // 4294967295. Add throws if two rows share the same id.
                sData.Add((uint)tStamp.id, new StampData(tStamp));
            }
            return sData;
        }

        /// <summary>
        /// Scans the rows and compares each id field in turn rather than looking up the key. When
        /// nothing matches, it returns a default-constructed StampData, never null.
        /// </summary>
        public static StampData GetStampByID(int id)
        {
            StampData stampData = new StampData();
            foreach(TStamp tStamp in data.Values)
            {
                if (tStamp.id == id)
                {
                    stampData = new StampData(tStamp);
                    break;
                }
            }
            return stampData;
        }

        /// <summary>
        /// Returns the piture value of the first row with a matching id, or an empty string when no
        /// row has that id.
        /// </summary>
        public static string GetPicById(int id)
        {
            string pic = "";
            foreach(TStamp tStamp in data.Values)
            {
                if (tStamp.id == id)
                {
                    pic = tStamp.piture;
                    break;
                }
            }
            return pic;
        }

        #endregion

        #endregion


    }
}
