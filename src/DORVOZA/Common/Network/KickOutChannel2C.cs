/*
 * Parses a server message that carries result fields, a channel id, a sender (fromuid and
 * fromname) and a list of users. Read fills the scalar properties first, then rebuilds Uuids from
 * the uids array with one Uinfo per entry. Repeated Reads on the same instance overwrite every
 * value.
 */
using System.Collections.Generic;
using DORVOZA;
using LitJson;

namespace DORVOZA.Common.Network
{
    public class KickOutChannel2C : IReceiveProtocol, IMultCacheItem<int>
    {
        public int ID { get { return (int)ProtocolDefine.ProtocolCode.KickOutChannel2C; } }

        public int Ret { get; private set; }

        public string Msg { get; private set; }

        public string ChannelId { get; private set; }

        public string FromUuid { get; private set; }

        public string FromName { get; private set; }

        public class Uinfo
        {
            public string Uuid;

            public string Name;
        }

        public List<Uinfo> Uuids { get; private set; }

        public KickOutChannel2C()
        {
            Uuids = new List<Uinfo>();
        }

        public void Read(JsonData jd)
        {
            Ret = JsonUtil.ToInt(jd["ret"]);
            Msg = jd["msg"].ToString();
            ChannelId = jd["channelid"].ToString();
            FromUuid = jd["fromuid"].ToString();
            FromName = jd["fromname"].ToString();

            // Clearing the list before filling it means a reused instance lists only the users
            // from the current message. An empty uids array leaves the list empty.
            Uuids.Clear();
            JsonData from = jd["uids"];
            for (int i = 0; i < from.Count; i++)
            {
                Uinfo obj = new Uinfo();
                // Each element is indexed by its uid and name keys, and both values are kept as
                // strings.
                obj.Uuid = from[i]["uid"].ToString();
                obj.Name = from[i]["name"].ToString();
                Uuids.Add(obj);
            }
        }
    }
}
