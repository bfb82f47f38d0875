/*
 * Serializes a team record to and from a MemoryStream. Read takes a team_id byte followed by a
 * nested list of PEloOverPlayer records. Write emits the same two parts in the same order, which
 * keeps reader and writer aligned. ReadLoop and WriteLoop handle a whole list of teams: they put a
 * short element count first, then call Read or Write once for each element.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PEloOverInfo
    {
        public byte team_id = 0;
        public List<PEloOverPlayer> teamers = new List<PEloOverPlayer>();

        public PEloOverInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            team_id = NetUtils.ReadUByte(msdata);
            teamers = PEloOverPlayer.ReadLoop(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteUByte(msdata, team_id);
            PEloOverPlayer.WriteLoop(msdata, teamers);
        }

        public static List<PEloOverInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PEloOverInfo> p = new List<PEloOverInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PEloOverInfo temp = new PEloOverInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PEloOverInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PEloOverInfo temp in p)
                temp.Write(msdata);
        }
    }
}
