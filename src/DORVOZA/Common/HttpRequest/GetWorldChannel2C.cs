/*
 * Turns a world-channel JSON reply into a topic string and a list of ChannelInfo entries, one per
 * element of data.list. The list is created once in the constructor and refilled in place by Read.
 * Callers holding the List reference see the new contents after each Read.
 */
using DORVOZA.Common.Network;
using System.Collections.Generic;
using LitJson;

namespace DORVOZA.Common.HttpRequest
{
    public class GetWorldChannel2C : IHttpMsg
    {
        private string _Topic;
        private List<ChannelInfo> _List;

        public GetWorldChannel2C()
        {
            // Creating the list here lets Read call Clear on the first call without a null check.
            List = new List<ChannelInfo>();
        }

        public string Topic
        {
            get { return _Topic; }
            private set { this._Topic = value; }
        }

        public List<ChannelInfo> List
        {
            get { return _List; }
            private set { this._List = value; }
        }

        public class ChannelInfo
        {
            public string ChannelId;
            public string Name;
            public string Tips;
            public int Num;
        }

        public void Read(JsonData jd)
        {
            // Clearing first makes each Read replace the previous entries. For example, reading a
            // three-item reply after a five-item one leaves three entries, not eight.
            this.List.Clear();
            JsonData data = jd["data"];
            this.Topic = data["topic"].ToString();

            JsonData jsonData = data["list"];
            for (int i = 0; i < jsonData.Count; i++)
            {
                JsonData item = jsonData[i];
                ChannelInfo channelInfo = new ChannelInfo();
                channelInfo.ChannelId = item["id"].ToString();
                channelInfo.Name = item["name"].ToString();
                channelInfo.Tips = item["tips"].ToString();
                // Num goes through JsonUtil.ToInt, while the other fields are copied as strings.
                channelInfo.Num = JsonUtil.ToInt(item["num"]);
                this.List.Add(channelInfo);
            }
        }
    }
}
