/*
 * Serializes a server entry made only of three strings, in the order server_name, server_ip,
 * server_port. Lists of entries get a short count in front. The port is kept as a string, so it
 * travels through the same ReadString and WriteString path as the other two fields.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PFightServerInfo
    {
        public string server_name = "";
        public string server_ip = "";
        public string server_port = "";

        public PFightServerInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            server_name = NetUtils.ReadString(msdata);
            server_ip = NetUtils.ReadString(msdata);
            server_port = NetUtils.ReadString(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteString(msdata, server_name);
            NetUtils.WriteString(msdata, server_ip);
            NetUtils.WriteString(msdata, server_port);
        }

        public static List<PFightServerInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PFightServerInfo> p = new List<PFightServerInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PFightServerInfo temp = new PFightServerInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PFightServerInfo> p)
        {
            // p.Count is evaluated before WriteShort runs, so a null list throws with nothing
            // written.
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PFightServerInfo temp in p)
                temp.Write(msdata);
        }
    }
}
