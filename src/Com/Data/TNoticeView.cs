/*
 * Holds one row of the notice_view table, a UI name and id with an isShown flag; GetNoticeData
 * returns the rows whose flag is positive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Data
{
    public class TNoticeView : TData<TNoticeView>
    {
        private int _id;
        public int id { get { return _id; } protected set { _id = value; } }
        private string _ui_name;
        public string ui_name { get { return _ui_name; } protected set { _ui_name = value; } }
        private int _ui_id;
        public int ui_id { get { return _ui_id; } protected set { _ui_id = value; } }

        private int _isShown;
        public int isShown { get { return _isShown; } protected set { _isShown = value; } }

        public static List<TNoticeView> GetNoticeData()
        {
            // A new list is built on each call, so callers may change it without affecting data.
            List<TNoticeView> noticeList = new List<TNoticeView>();
            foreach (KeyValuePair<int, TNoticeView> pair in data)
            {
                // Any positive isShown counts as shown, while zero and negative values are
                // skipped.
                if (pair.Value.isShown > 0)
                    noticeList.Add(pair.Value);
            }
            return noticeList;
        }

        public TNoticeView()
        {
        }

        public readonly static string fileName = "notice_view";
    }
}
