/*
 * Parses the follow-list reply: Read walks the "data" array and fills Uinfos with one Uinfo per
 * element, and each Uinfo reads its own fields from that element. Uinfo exposes the fields
 * read-only and implements ISelectableOnUI, so a user can be shown by name and sex, with a head
 * image fetched through HeadImgMgr.
 */
using UnityEngine;
using DORVOZA.Common.Network;
using System.Collections.Generic;
using DORVOZA.CCHalf;
using System;

namespace DORVOZA.Common.HttpRequest
{
    public class GetFollowList2C : IHttpMsg
    {
        /// <summary>
        /// Created empty in the constructor, so it is never null; Read appends, so calling it twice
        /// on one instance repeats every entry.
        /// </summary>
        List<Uinfo> mUinfos;
        public List<Uinfo> Uinfos
        {
            get { return mUinfos; }
            private set { mUinfos = value; }
        }

        public GetFollowList2C()
        {
            Uinfos = new List<Uinfo>();
        }

        public void Read(LitJson.JsonData jd)
        {
            LitJson.JsonData json = jd["data"];
            // A "data" value that is not an array is only logged, and the list stays as it was.
            if (json.IsArray)
            {
                for (int i = 0;i < json.Count;++i)
                {
                    Uinfo uinfo = new Uinfo();
                    uinfo.Read(json[i]);
                    Uinfos.Add(uinfo);
                }
            }
            else
                Debug.Log("返回的获取关注列表数据有误");
        }

        /// <summary>
        /// One followed user; every field is set only by Read, and callers can only read it.
        /// </summary>
        public class Uinfo : ISelectableOnUI
        {
            string mUuid;
            string mName;
            string mHeadImg;
            SexType mSex;
            int mLevel;
            bool mIsOnline;
            string mExt;
            bool mRelated;
            string mRemark;
            int mFansNum;
            int mFollowNum;
            bool mFollowed;

            public string Uuid
            {
                get { return mUuid; }
                private set { mUuid = value; }
            }

            public string Name
            {
                get { return mName; }
                private set { mName = value; }
            }

            public string HeadImg
            {
                get { return mHeadImg; }
                private set { mHeadImg = value; }
            }

            public SexType Sex
            {
                get { return mSex; }
                private set { mSex = value; }
            }

            public int Level
            {
                get { return mLevel; }
                private set { mLevel = value; }
            }

            public bool IsOnline
            {
                get { return mIsOnline; }
                private set { mIsOnline = value; }
            }

            public string Ext
            {
                get { return mExt; }
                private set { mExt = value; }
            }

            public bool Related
            {
                get { return mRelated; }
                private set { mRelated = value; }
            }

            public string Remark
            {
                get { return mRemark; }
                private set { mRemark = value; }
            }

            public int FansNum
            {
                get { return mFansNum; }
                private set { mFansNum = value; }
            }

            public int FollowNum
            {
                get { return mFollowNum; }
                private set { mFollowNum = value; }
            }

            public bool Followed
            {
                get { return mFollowed; }
                private set { mFollowed = value; }
            }

            public void Read(LitJson.JsonData jd)
            {
                // LitJson's indexer throws on a missing key, so one incomplete element ends the
                // whole list read partway through.
                Uuid = jd["uid"].ToString();
                Name = jd["nickname"].ToString();
                HeadImg = jd["head_img_url"].ToString();
                // The sex number is cast to SexType unchecked, so a value outside its members is
                // kept as an unnamed enum value.
                Sex = (SexType)JsonUtil.ToInt(jd["sex"]);
                Level = JsonUtil.ToInt(jd["level"]);
                IsOnline = JsonUtil.ToBoolean(jd["is_online"]);
                Ext = jd["game_user_ext"].ToString();
                Related = JsonUtil.ToBoolean(jd["related"]);
                Remark = jd["remark"].ToString();
                FansNum = JsonUtil.ToInt(jd["fans_num"]);
                FollowNum = JsonUtil.ToInt(jd["follow_num"]);
                // Followed is read from the same "related" key as Related, so the two always hold
                // the same value.
                Followed = JsonUtil.ToBoolean(jd["related"]);
            }

            string ISelectableOnUI.name
            {
                get { return Name; }
            }

            SexType ISelectableOnUI.sex
            {
                get { return Sex; }
            }

            /// <summary>
            /// The sprite comes back through callback from HeadImgMgr, looked up by the HeadImg
            /// string.
            /// </summary>
            void ISelectableOnUI.GetIcon(Action<Sprite> callback)
            {
                HeadImgMgr.Instance.GetSprite(HeadImg, callback);
            }
        }
    }
}
