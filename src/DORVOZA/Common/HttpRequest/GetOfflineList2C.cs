/*
 * Parses the offline message summary list: Read maps each element of the "data" array to an Info.
 * Each Info holds the touid value, start and end times kept as strings, a message count and the
 * chat type.
 */
using UnityEngine;
using DORVOZA.Common.Network;
using DORVOZA.CCHalf;
using System;
using System.Collections.Generic;

namespace DORVOZA.Common.HttpRequest
{
    public class GetOfflineList2C : IHttpMsg
    {
        /// <summary>
        /// Created empty in the constructor and only appended to, so a second Read on the same
        /// instance repeats the rows.
        /// </summary>
        List<Info> mDatas;
        public List<Info> Datas
        {
            get { return mDatas; }
            private set { mDatas = value; }
        }

        public GetOfflineList2C()
        {
            Datas = new List<Info>();
        }

        public void Read(LitJson.JsonData jd)
        {
            LitJson.JsonData json = jd["data"];
            // A "data" value that is not an array is only logged, and Datas stays unchanged.
            if (json.IsArray)
            {
                for (int i = 0;i < json.Count;++i)
                {
                    Info info = new Info();
                    info.Read(json[i]);
                    Datas.Add(info);
                }
            }
            else
                SystemLog.Info("获取离线列表有误");
        }

        /// <summary>
        /// One summary row; fields are set only by Read and are read-only to callers.
        /// </summary>
        public class Info
        {
            string mToUuid;
            string mStartTime;
            string mEndTime;
            int mNum;
            ChatType mType;

            public string ToUuid
            {
                get { return mToUuid; }
                private set { mToUuid = value; }
            }

            public string StartTime
            {
                get { return mStartTime; }
                private set { mStartTime = value; }
            }

            public string EndTime
            {
                get { return mEndTime; }
                private set { mEndTime = value; }
            }

            public int Num
            {
                get { return mNum; }
                private set { mNum = value; }
            }

            public ChatType Type
            {
                get { return mType; }
                private set { mType = value; }
            }

            public void Read(LitJson.JsonData jd)
            {
                // The times are kept as raw JSON text, so a numeric time becomes its decimal
                // string instead of being parsed.
                ToUuid = jd["touid"].ToString();
                StartTime = jd["start_time"].ToString();
                EndTime = jd["end_time"].ToString();
                Num = JsonUtil.ToInt(jd["num"]);
                // The type code is cast to ChatType unchecked, so an unknown code becomes an
                // unnamed ChatType value that no switch on the named members will match.
                Type = (ChatType)JsonUtil.ToInt(jd["type"]);
            }
        }
    }
}
