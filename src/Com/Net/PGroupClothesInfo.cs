/*
 * Serializes a two-field record, a type byte followed by a level byte, and lists of them framed
 * with a short count. Both fields are single UByte values, so each entry adds only those two
 * values after the list's count.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PGroupClothesInfo
    {
        public byte type = 0;
        public byte level = 0;

        public PGroupClothesInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            type = NetUtils.ReadUByte(msdata);
            level = NetUtils.ReadUByte(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteUByte(msdata, type);
            NetUtils.WriteUByte(msdata, level);
        }

        public static List<PGroupClothesInfo> ReadLoop(MemoryStream msdata)
        {
            // A count of 0 returns an empty list without reading further.
            int count = NetUtils.ReadShort(msdata);
            List<PGroupClothesInfo> p = new List<PGroupClothesInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PGroupClothesInfo temp = new PGroupClothesInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PGroupClothesInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PGroupClothesInfo temp in p)
                temp.Write(msdata);
        }
    }
}
