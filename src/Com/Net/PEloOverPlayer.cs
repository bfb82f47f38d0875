/*
 * Reads and writes one player's result row as a fixed sequence of fields on a MemoryStream, and
 * handles lists of such rows. Read and Write touch the fields in identical order: pid, name,
 * kill_num, dead_num, length, elo_score, change_value, mvp. That order is the entire layout, so a
 * change to one method must be mirrored in the other. ReadLoop and WriteLoop put a list's count
 * first as a short. PEloOverInfo nests one such list inside each team record.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PEloOverPlayer
    {
        public ulong pid = 0;
        public string name = "";
        public byte kill_num = 0;
        public byte dead_num = 0;
        public uint length = 0;
        public ushort elo_score = 0;
        /// <summary>
        /// Signed, unlike elo_score, so negative values round-trip; Read and Write use the signed
        /// short helpers for it and the unsigned ones for elo_score.
        /// </summary>
        public short change_value = 0;
        public byte mvp = 0;

        public PEloOverPlayer()
        {
        }

        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            name = NetUtils.ReadString(msdata);
            kill_num = NetUtils.ReadUByte(msdata);
            dead_num = NetUtils.ReadUByte(msdata);
            length = NetUtils.ReadUInt(msdata);
            elo_score = NetUtils.ReadUShort(msdata);
            change_value = NetUtils.ReadShort(msdata);
            mvp = NetUtils.ReadUByte(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteUByte(msdata, kill_num);
            NetUtils.WriteUByte(msdata, dead_num);
            NetUtils.WriteUInt(msdata, length);
            NetUtils.WriteUShort(msdata, elo_score);
            NetUtils.WriteShort(msdata, change_value);
            NetUtils.WriteUByte(msdata, mvp);
        }

        public static List<PEloOverPlayer> ReadLoop(MemoryStream msdata)
        {
            // A count of 0 yields an empty list and reads nothing further from the stream.
            int count = NetUtils.ReadShort(msdata);
            List<PEloOverPlayer> p = new List<PEloOverPlayer>(count);
            for (int i = 0; i < count; ++i)
            {
                PEloOverPlayer temp = new PEloOverPlayer();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PEloOverPlayer> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PEloOverPlayer temp in p)
                temp.Write(msdata);
        }
    }
}
