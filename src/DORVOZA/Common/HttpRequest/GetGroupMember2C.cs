/*
 * Parses a group member list: Read turns each element of the "data" array into a Uinfo that holds
 * the id, nickname, head image, coordinates and a group flag. Members implement ISelectableOnUI
 * with no sex, so UI pickers show them by name and head image.
 */
using UnityEngine;
using DORVOZA.Common.Network;
using DORVOZA.CCHalf;
using DORVOZA.Common.HttpRequest;
using System.Collections.Generic;
using System;

namespace DORVOZA.Common.HttpRequest
{
    public class GetGroupMember2C : IHttpMsg
    {
        /// <summary>
        /// Starts empty; Read appends, so reading twice into one instance repeats the members.
        /// </summary>
        List<Uinfo> mUinfos;
        public List<Uinfo> Uinfos
        {
            get { return mUinfos; }
            private set { mUinfos = value; }
        }

        public GetGroupMember2C()
        {
            Uinfos = new List<Uinfo>();
        }

        public void Read(LitJson.JsonData jd)
        {
            LitJson.JsonData json = jd["data"];
            if (json.IsArray)
            {
                for (int i = 0; i < json.Count; ++i)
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
        /// Unlike the follow-list Uinfo, its setters are public, so callers may change a member
        /// after Read.
        /// </summary>
        public class Uinfo : ISelectableOnUI
        {
            string mUuid;
            string mName;
            string mHeadImg;
            string mCoord_x;
            string mCoord_y;
            GroupFlag mFlag;

            public string Uuid
            {
                get { return mUuid; }
                set { mUuid = value; }
            }

            public string Name
            {
                get { return mName; }
                set { mName = value; }
            }

            public string HeadImg
            {
                get { return mHeadImg; }
                set { mHeadImg = value; }
            }

            public string Coord_x
            {
                get { return mCoord_x; }
                set { mCoord_x = value; }
            }

            public string Coord_y
            {
                get { return mCoord_y; }
                set { mCoord_y = value; }
            }

            public GroupFlag Flag
            {
                get { return mFlag; }
                set { mFlag = value; }
            }

            public void Read(LitJson.JsonData jd)
            {
                Uuid = jd["uid"].ToString();
                Name = jd["nickname"].ToString();
                HeadImg = jd["head_img_url"].ToString();
                // flag is cast to GroupFlag without a range check; the coordinates are kept as the
                // text the JSON values turn into.
                Flag = (GroupFlag)JsonUtil.ToInt(jd["flag"]);
                Coord_x = jd["coord_x"].ToString();
                Coord_y = jd["coord_y"].ToString();
            }
            string ISelectableOnUI.name
            {
                get { return Name; }
            }

            SexType ISelectableOnUI.sex
            {
                // Members have no sex field, so the UI is always given SexType.Unshow.
                get { return SexType.Unshow; }
            }

            void ISelectableOnUI.GetIcon(Action<Sprite> callback)
            {
                HeadImgMgr.Instance.GetSprite(HeadImg, callback);
            }
        }
    }
}
