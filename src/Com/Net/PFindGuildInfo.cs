/*
 * Holds a guild summary and serializes it field by field: guild_id, position, name, flag, level,
 * the three uint counters, then cup_rank. Read and Write list the fields in the same sequence.
 * Inserting or reordering a field in one without the other shifts every later value. ReadLoop and
 * WriteLoop handle whole lists with a leading short count.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PFindGuildInfo
    {
        public ulong guild_id = 0;
        public byte position = 0;
        public string name = "";
        public byte flag = 0;
        public byte level = 0;
        public uint member_num = 0;
        public uint fans_num = 0;
        public uint cur_cup = 0;
        public byte cup_rank = 0;

        public PFindGuildInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            guild_id = NetUtils.ReadULong(msdata);
            position = NetUtils.ReadUByte(msdata);
            name = NetUtils.ReadString(msdata);
            flag = NetUtils.ReadUByte(msdata);
            level = NetUtils.ReadUByte(msdata);
            member_num = NetUtils.ReadUInt(msdata);
            fans_num = NetUtils.ReadUInt(msdata);
            cur_cup = NetUtils.ReadUInt(msdata);
            cup_rank = NetUtils.ReadUByte(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, guild_id);
            NetUtils.WriteUByte(msdata, position);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteUByte(msdata, flag);
            NetUtils.WriteUByte(msdata, level);
            NetUtils.WriteUInt(msdata, member_num);
            NetUtils.WriteUInt(msdata, fans_num);
            NetUtils.WriteUInt(msdata, cur_cup);
            NetUtils.WriteUByte(msdata, cup_rank);
        }

        public static List<PFindGuildInfo> ReadLoop(MemoryStream msdata)
        {
            // The count is read as a signed short. A count of 0 yields an empty list. A negative
            // count makes the List constructor throw ArgumentOutOfRangeException before any
            // element is read.
            int count = NetUtils.ReadShort(msdata);
            List<PFindGuildInfo> p = new List<PFindGuildInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PFindGuildInfo temp = new PFindGuildInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PFindGuildInfo> p)
        {
            // The cast limits the count to the short range, so at most 32767 entries fit.
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PFindGuildInfo temp in p)
                temp.Write(msdata);
        }
    }
}
