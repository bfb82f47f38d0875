/*
 * Reads the nearby channel reply and keeps the "topic" string of its "data" object as ChannelId.
 */
using UnityEngine;
using DORVOZA.Common.Network;

namespace DORVOZA.Common.HttpRequest
{
    public class GetNearbyChannelBack2C : IHttpMsg
    {
        string mChannelId;
        public string ChannelId
        {
            get { return mChannelId; }
            private set { mChannelId = value; }
        }

        public void Read(LitJson.JsonData jd)
        {
            LitJson.JsonData data = jd["data"];
            ChannelId = data["topic"].ToString();
        }
    }
}
