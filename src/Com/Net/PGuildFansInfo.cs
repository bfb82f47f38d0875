/*
 * Serializes an entry whose first four fields match PGuildApplyPlayer in type and order (pid,
 * gender, name, score), followed by a signed int play_state. Read and Write keep that order.
 * ReadLoop and WriteLoop handle lists with a leading short count.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PGuildFansInfo
    {
        public ulong pid = 0;
        public byte gender = 0;
        public string name = "";
        public uint score = 0;
        /// <summary>
        /// The one signed int in this record, moved with ReadInt and WriteInt, so negative values
        /// round-trip.
        /// </summary>
        public int play_state = 0;

        public PGuildFansInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            gender = NetUtils.ReadUByte(msdata);
            name = NetUtils.ReadString(msdata);
            score = NetUtils.ReadUInt(msdata);
            play_state = NetUtils.ReadInt(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteUByte(msdata, gender);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteUInt(msdata, score);
            NetUtils.WriteInt(msdata, play_state);
        }

        public static List<PGuildFansInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PGuildFansInfo> p = new List<PGuildFansInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PGuildFansInfo temp = new PGuildFansInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PGuildFansInfo> p)
        {
            // An empty list writes just a 0 count, which ReadLoop reads back as an empty list.
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PGuildFansInfo temp in p)
                temp.Write(msdata);
        }
    }
}
