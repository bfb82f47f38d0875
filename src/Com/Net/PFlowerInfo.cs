/*
 * Serializes a flower record in the same order for both Read and Write: two ulong ids, two type
 * bytes, two uint experience values and a water byte. Lists of records are framed by a short count
 * followed by each record. For example, a list of 3 becomes a count of 3 and then three full field
 * sequences.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PFlowerInfo
    {
        public ulong pid = 0;
        public ulong flower_id = 0;
        public byte bottom_type = 0;
        public byte flower_type = 0;
        public uint inc_exp = 0;
        public uint total_exp = 0;
        public byte water = 0;

        public PFlowerInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            flower_id = NetUtils.ReadULong(msdata);
            bottom_type = NetUtils.ReadUByte(msdata);
            flower_type = NetUtils.ReadUByte(msdata);
            // inc_exp and total_exp are stored independently; nothing here derives one from the
            // other or checks that they agree.
            inc_exp = NetUtils.ReadUInt(msdata);
            total_exp = NetUtils.ReadUInt(msdata);
            water = NetUtils.ReadUByte(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteULong(msdata, flower_id);
            NetUtils.WriteUByte(msdata, bottom_type);
            NetUtils.WriteUByte(msdata, flower_type);
            NetUtils.WriteUInt(msdata, inc_exp);
            NetUtils.WriteUInt(msdata, total_exp);
            NetUtils.WriteUByte(msdata, water);
        }

        public static List<PFlowerInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PFlowerInfo> p = new List<PFlowerInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                // Each iteration builds a fresh object, so the returned entries share no state
                // with each other.
                PFlowerInfo temp = new PFlowerInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PFlowerInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PFlowerInfo temp in p)
                temp.Write(msdata);
        }
    }
}
