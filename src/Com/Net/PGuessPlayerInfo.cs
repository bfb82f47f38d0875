/*
 * Serializes a player entry of six fields, in the same order for Read and Write: pid, name,
 * gender, score, length, fight_room. Lists go through ReadLoop and WriteLoop, which place a short
 * count before the entries so the reader knows when to stop.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PGuessPlayerInfo
    {
        public ulong pid = 0;
        public string name = "";
        public byte gender = 0;
        public uint score = 0;
        public uint length = 0;
        public string fight_room = "";

        public PGuessPlayerInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            name = NetUtils.ReadString(msdata);
            gender = NetUtils.ReadUByte(msdata);
            // score and length are both uint and sit back to back. Swapping them in Read or Write
            // would still compile, yet it would exchange the two values.
            score = NetUtils.ReadUInt(msdata);
            length = NetUtils.ReadUInt(msdata);
            fight_room = NetUtils.ReadString(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteUByte(msdata, gender);
            NetUtils.WriteUInt(msdata, score);
            NetUtils.WriteUInt(msdata, length);
            NetUtils.WriteString(msdata, fight_room);
        }

        public static List<PGuessPlayerInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PGuessPlayerInfo> p = new List<PGuessPlayerInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PGuessPlayerInfo temp = new PGuessPlayerInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PGuessPlayerInfo> p)
        {
            // p.Count is evaluated before WriteShort runs, so a null list throws with nothing
            // written.
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PGuessPlayerInfo temp in p)
                temp.Write(msdata);
        }
    }
}
