/*
 * Serializes a nine-field record: two ulong ids, a name, gender and score, a fight_type byte, two
 * uint amounts and a result byte. Read and Write use the same order. ReadLoop and WriteLoop frame
 * a list with a short count.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PGuessRecordInfo
    {
        public ulong guess_id = 0;
        public ulong pid = 0;
        public string name = "";
        public byte gender = 0;
        public uint score = 0;
        public byte fight_type = 0;
        public uint bet_ballon = 0;
        public uint get_ballon = 0;
        public byte result = 0;

        public PGuessRecordInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            // guess_id and pid are both ulong and adjacent, as are bet_ballon and get_ballon. A
            // swapped pair in Read or Write still compiles but exchanges the values.
            guess_id = NetUtils.ReadULong(msdata);
            pid = NetUtils.ReadULong(msdata);
            name = NetUtils.ReadString(msdata);
            gender = NetUtils.ReadUByte(msdata);
            score = NetUtils.ReadUInt(msdata);
            fight_type = NetUtils.ReadUByte(msdata);
            bet_ballon = NetUtils.ReadUInt(msdata);
            get_ballon = NetUtils.ReadUInt(msdata);
            result = NetUtils.ReadUByte(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, guess_id);
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteUByte(msdata, gender);
            NetUtils.WriteUInt(msdata, score);
            NetUtils.WriteUByte(msdata, fight_type);
            NetUtils.WriteUInt(msdata, bet_ballon);
            NetUtils.WriteUInt(msdata, get_ballon);
            NetUtils.WriteUByte(msdata, result);
        }

        public static List<PGuessRecordInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            // A negative count makes the List constructor throw ArgumentOutOfRangeException; 0
            // gives an empty list.
            List<PGuessRecordInfo> p = new List<PGuessRecordInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PGuessRecordInfo temp = new PGuessRecordInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PGuessRecordInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PGuessRecordInfo temp in p)
                temp.Write(msdata);
        }
    }
}
