/*
 * Holds one server message about a new group. Read copies the result code, message text, sender,
 * owner, group id and group name from a LitJson object into properties with private setters, then
 * rebuilds the member list from the uids array. Read is the only writer, and each call overwrites
 * the values left on the same instance by an earlier call.
 */
using System.Collections.Generic;
using DORVOZA;
using LitJson;
using UnityEngine;

namespace DORVOZA.Common.Network
{
    public class CreateGroup2C : IReceiveProtocol, IMultCacheItem<int>
    {
        public int ID { get { return (int)ProtocolDefine.ProtocolCode.CreateGroup2C; } }

        public int Ret { get; private set; }

        public string Msg { get; private set; }

        public string FromUuid { get; private set; }

        public string FromName { get; private set; }

        public string OwnerUuid { get; private set; }

        public int GroupId { get; private set; }

        public string GroupName { get; private set; }

        public class Uinfo
        {
            public string Uuid { get; set; }

            public string Name { get; set; }
        }

        public List<Uinfo> Uuids { get; private set; }

        public CreateGroup2C()
        {
            Uuids = new List<Uinfo>();
        }

        public void Read(JsonData jd)
        {
            Ret = JsonUtil.ToInt(jd["ret"]);
            Msg = jd["msg"].ToString();
            FromUuid = jd["fromuid"].ToString();
            FromName = jd["fromname"].ToString();
            OwnerUuid = jd["owneruid"].ToString();
            GroupId = JsonUtil.ToInt(jd["groupid"]);
            GroupName = jd["groupname"].ToString();

            // The list is created once in the constructor. Clearing it first means a second Read
            // on the same instance replaces the members instead of appending to them.
            Uuids.Clear();
            // Only an array is walked. If uids is present but not an array, the list stays empty
            // and a warning is logged, so callers see zero members.
            if (jd["uids"].IsArray == true)
            {
                JsonData array = jd["uids"];
                for (int i = 0; i < array.Count; i++)
                {
                    Uinfo obj = new Uinfo();
                    obj.Uuid = array[i]["uid"].ToString();
                    obj.Name = array[i]["name"].ToString();
                    Uuids.Add(obj);
                }
            }
            else
            {
                Debug.LogWarning("CreateGroup2C 没有返回数组");
            }
        }
    }
}
