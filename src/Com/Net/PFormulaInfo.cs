/*
 * Moves a compact record of two uints and a flag byte to and from a MemoryStream, in the order
 * formula_id, open_num, flag. ReadLoop reads a short count and then that many records. WriteLoop
 * writes the list's count as a short followed by each record, so the two have to be paired on
 * either side of the stream.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PFormulaInfo
    {
        public uint formula_id = 0;
        public uint open_num = 0;
        public byte flag = 0;

        public PFormulaInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            formula_id = NetUtils.ReadUInt(msdata);
            open_num = NetUtils.ReadUInt(msdata);
            flag = NetUtils.ReadUByte(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteUInt(msdata, formula_id);
            NetUtils.WriteUInt(msdata, open_num);
            NetUtils.WriteUByte(msdata, flag);
        }

        public static List<PFormulaInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            // Capacity is set to the count just read, so the list is sized once up front.
            List<PFormulaInfo> p = new List<PFormulaInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PFormulaInfo temp = new PFormulaInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PFormulaInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PFormulaInfo temp in p)
                temp.Write(msdata);
        }
    }
}
