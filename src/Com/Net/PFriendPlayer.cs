/*
 * Serializes a player entry with id, name, gender, two flag bytes, a score and three trailing
 * strings: location, head_url and fight_room. Read and Write use the same order, and a change to
 * one has to be made in the other or all later fields decode wrongly. ReadLoop and WriteLoop put a
 * short count ahead of a list of entries.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PFriendPlayer
    {
        public ulong id = 0;
        public string name = "";
        public byte gender = 0;
        public byte focus_flag = 0;
        public byte fan_flag = 0;
        public uint score = 0;
        public string location = "";
        public string head_url = "";
        public string fight_room = "";

        public PFriendPlayer()
        {
        }

        public void Read(MemoryStream msdata)
        {
            // Where PFriendItem names its first field pid, this one is called id. The position is
            // the same: an unsigned long read first.
            id = NetUtils.ReadULong(msdata);
            name = NetUtils.ReadString(msdata);
            gender = NetUtils.ReadUByte(msdata);
            focus_flag = NetUtils.ReadUByte(msdata);
            fan_flag = NetUtils.ReadUByte(msdata);
            score = NetUtils.ReadUInt(msdata);
            location = NetUtils.ReadString(msdata);
            head_url = NetUtils.ReadString(msdata);
            fight_room = NetUtils.ReadString(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, id);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteUByte(msdata, gender);
            NetUtils.WriteUByte(msdata, focus_flag);
            NetUtils.WriteUByte(msdata, fan_flag);
            NetUtils.WriteUInt(msdata, score);
            NetUtils.WriteString(msdata, location);
            NetUtils.WriteString(msdata, head_url);
            NetUtils.WriteString(msdata, fight_room);
        }

        public static List<PFriendPlayer> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            // The count is a signed short: 0 gives an empty list, and a negative value throws from
            // the List constructor.
            List<PFriendPlayer> p = new List<PFriendPlayer>(count);
            for (int i = 0; i < count; ++i)
            {
                PFriendPlayer temp = new PFriendPlayer();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PFriendPlayer> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PFriendPlayer temp in p)
                temp.Write(msdata);
        }
    }
}
