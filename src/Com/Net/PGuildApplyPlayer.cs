/*
 * Serializes an entry of pid, gender, name, score and apply_interval, and lists of such entries
 * with a short count in front. Here gender comes before name, unlike PFriendItem and PFriendPlayer
 * where name comes first, so similar-looking records are not layout-compatible.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PGuildApplyPlayer
    {
        public ulong pid = 0;
        public byte gender = 0;
        public string name = "";
        public uint score = 0;
        public uint apply_interval = 0;

        public PGuildApplyPlayer()
        {
        }

        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            gender = NetUtils.ReadUByte(msdata);
            name = NetUtils.ReadString(msdata);
            score = NetUtils.ReadUInt(msdata);
            apply_interval = NetUtils.ReadUInt(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteUByte(msdata, gender);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteUInt(msdata, score);
            NetUtils.WriteUInt(msdata, apply_interval);
        }

        public static List<PGuildApplyPlayer> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            // Capacity comes straight from the count, so a negative count throws before any entry
            // is read.
            List<PGuildApplyPlayer> p = new List<PGuildApplyPlayer>(count);
            for (int i = 0; i < count; ++i)
            {
                PGuildApplyPlayer temp = new PGuildApplyPlayer();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PGuildApplyPlayer> p)
        {
            // The count is cast to short, so only lists of up to 32767 entries fit.
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PGuildApplyPlayer temp in p)
                temp.Write(msdata);
        }
    }
}
