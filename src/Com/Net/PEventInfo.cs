/*
 * Carries an event record across a MemoryStream: three uint fields, an is_new byte and a list of
 * string arguments, read and written in that fixed order. NetUtils.ReadLoopString and
 * WriteLoopString handle the argument list. Lists of whole events go through ReadLoop and
 * WriteLoop, which write a short count first and then each event in turn.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PEventInfo
    {
        public uint event_id = 0;
        public uint chinese_id = 0;
        public uint timestamp = 0;
        public byte is_new = 0;
        public List<string> args = new List<string>();

        public PEventInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            event_id = NetUtils.ReadUInt(msdata);
            chinese_id = NetUtils.ReadUInt(msdata);
            timestamp = NetUtils.ReadUInt(msdata);
            is_new = NetUtils.ReadUByte(msdata);
            // Replaces args with the list returned from the stream rather than filling the
            // existing one, so anyone holding the old list still sees its old contents.
            args = NetUtils.ReadLoopString(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteUInt(msdata, event_id);
            NetUtils.WriteUInt(msdata, chinese_id);
            NetUtils.WriteUInt(msdata, timestamp);
            NetUtils.WriteUByte(msdata, is_new);
            NetUtils.WriteLoopString(msdata, args);
        }

        public static List<PEventInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PEventInfo> p = new List<PEventInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PEventInfo temp = new PEventInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PEventInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PEventInfo temp in p)
                temp.Write(msdata);
        }
    }
}
