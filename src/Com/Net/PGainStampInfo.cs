/*
 * Serializes a record of six fields in one shared order for Read and Write: the giving player's
 * id, name and gender, a content string, then the stamp id and count. ReadLoop and WriteLoop send
 * a list as a short count followed by each record.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PGainStampInfo
    {
        public ulong giving_id = 0;
        public string giving_name = "";
        public byte giving_gender = 0;
        public string giving_content = "";
        public uint giving_stamp_id = 0;
        /// <summary>
        /// A uint, so any count up to 4294967295 round-trips.
        /// </summary>
        public uint giving_stamp_cnt = 0;

        public PGainStampInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            giving_id = NetUtils.ReadULong(msdata);
            giving_name = NetUtils.ReadString(msdata);
            giving_gender = NetUtils.ReadUByte(msdata);
            giving_content = NetUtils.ReadString(msdata);
            giving_stamp_id = NetUtils.ReadUInt(msdata);
            giving_stamp_cnt = NetUtils.ReadUInt(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, giving_id);
            NetUtils.WriteString(msdata, giving_name);
            NetUtils.WriteUByte(msdata, giving_gender);
            NetUtils.WriteString(msdata, giving_content);
            NetUtils.WriteUInt(msdata, giving_stamp_id);
            NetUtils.WriteUInt(msdata, giving_stamp_cnt);
        }

        public static List<PGainStampInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            // For a stream whose count is 2, two records are read back to back and the stream is
            // left positioned after the second.
            List<PGainStampInfo> p = new List<PGainStampInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PGainStampInfo temp = new PGainStampInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PGainStampInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PGainStampInfo temp in p)
                temp.Write(msdata);
        }
    }
}
