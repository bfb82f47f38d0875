/*
 * Serializes a guild entry together with a linked friend and a first leader, as three groups of
 * fields. First come the guild's id, name, flag, level and member count, then friend id, gender
 * and name, then first leader id, gender and name. Read and Write walk the groups in that order,
 * and the two person groups share one id-gender-name layout. ReadLoop and WriteLoop add a short
 * count before a list of entries.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PFriendGuildInfo
    {
        public ulong guild_id = 0;
        public string name = "";
        public byte flag = 0;
        public byte level = 0;
        public uint member_num = 0;
        public ulong friend_id = 0;
        public byte friend_gender = 0;
        public string friend_name = "";
        public ulong first_leader_id = 0;
        public byte first_leader_gender = 0;
        public string first_leader_name = "";

        public PFriendGuildInfo()
        {
        }

        /// <summary>
        /// Read visits the fields in the same order Write produces them. ReadLoop depends on each
        /// call leaving the stream at the start of the next entry.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            guild_id = NetUtils.ReadULong(msdata);
            name = NetUtils.ReadString(msdata);
            flag = NetUtils.ReadUByte(msdata);
            level = NetUtils.ReadUByte(msdata);
            member_num = NetUtils.ReadUInt(msdata);
            friend_id = NetUtils.ReadULong(msdata);
            friend_gender = NetUtils.ReadUByte(msdata);
            friend_name = NetUtils.ReadString(msdata);
            first_leader_id = NetUtils.ReadULong(msdata);
            first_leader_gender = NetUtils.ReadUByte(msdata);
            first_leader_name = NetUtils.ReadString(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, guild_id);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteUByte(msdata, flag);
            NetUtils.WriteUByte(msdata, level);
            NetUtils.WriteUInt(msdata, member_num);
            NetUtils.WriteULong(msdata, friend_id);
            NetUtils.WriteUByte(msdata, friend_gender);
            NetUtils.WriteString(msdata, friend_name);
            NetUtils.WriteULong(msdata, first_leader_id);
            NetUtils.WriteUByte(msdata, first_leader_gender);
            NetUtils.WriteString(msdata, first_leader_name);
        }

        public static List<PFriendGuildInfo> ReadLoop(MemoryStream msdata)
        {
            // A count of 0 returns an empty list. A negative count throws from the List
            // constructor.
            int count = NetUtils.ReadShort(msdata);
            List<PFriendGuildInfo> p = new List<PFriendGuildInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PFriendGuildInfo temp = new PFriendGuildInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PFriendGuildInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PFriendGuildInfo temp in p)
                temp.Write(msdata);
        }
    }
}
