/*
 * Pairs a file name with its content, both strings, and moves them to and from a MemoryStream,
 * name first, then content. ReadLoop and WriteLoop extend this to lists by writing a short count
 * before the entries. Content goes through the same ReadString and WriteString calls as the name,
 * so whatever limits those helpers have apply to it as well.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PFile
    {
        public string file_name = "";
        public string file_content = "";

        public PFile()
        {
        }

        public void Read(MemoryStream msdata)
        {
            file_name = NetUtils.ReadString(msdata);
            file_content = NetUtils.ReadString(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteString(msdata, file_name);
            NetUtils.WriteString(msdata, file_content);
        }

        public static List<PFile> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PFile> p = new List<PFile>(count);
            for (int i = 0; i < count; ++i)
            {
                PFile temp = new PFile();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PFile> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PFile temp in p)
                temp.Write(msdata);
        }
    }
}
