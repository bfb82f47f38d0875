/*
 * Serializes a team as a team_id byte, a team_name string and a nested list of PWatcherInfo
 * entries. The nested list's framing is delegated to PWatcherInfo.ReadLoop and WriteLoop. Lists of
 * teams add their own short count. For example, a stream holding two teams carries a count, then
 * each team's id, name and inner list.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PGameFightRoomTeamInfo
    {
        public byte team_id = 0;
        public string team_name = "";
        public List<PWatcherInfo> fighterlist = new List<PWatcherInfo>();

        public PGameFightRoomTeamInfo()
        {
        }

        public void Read(MemoryStream msdata)
        {
            team_id = NetUtils.ReadUByte(msdata);
            team_name = NetUtils.ReadString(msdata);
            // The inner list is read last, so whatever follows it in the stream belongs to the
            // next team or to the caller.
            fighterlist = PWatcherInfo.ReadLoop(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteUByte(msdata, team_id);
            NetUtils.WriteString(msdata, team_name);
            PWatcherInfo.WriteLoop(msdata, fighterlist);
        }

        public static List<PGameFightRoomTeamInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PGameFightRoomTeamInfo> p = new List<PGameFightRoomTeamInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                PGameFightRoomTeamInfo temp = new PGameFightRoomTeamInfo();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PGameFightRoomTeamInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PGameFightRoomTeamInfo temp in p)
                temp.Write(msdata);
        }
    }
}
