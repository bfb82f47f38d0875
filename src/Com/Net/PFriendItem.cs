/*
 * Carries one friend-list row and serializes it in a fixed order: pid, name, gender, friend_type,
 * score, location, fight_room, then three status bytes. Read and Write mirror each other field by
 * field. ReadLoop and WriteLoop frame a list with a short count so the receiver knows how many
 * rows to read.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
    public class PFriendItem
    {
        public ulong pid = 0;
        public string name = "";
        public byte gender = 0;
        public byte friend_type = 0;
        public uint score = 0;
        public string location = "";
        public string fight_room = "";
        /// <summary>
        /// The three trailing flags are plain bytes moved with the UByte helpers, so any value from
        /// 0 to 255 round-trips unchanged; nothing here restricts them to 0 or 1.
        /// </summary>
        public byte is_online = 0;
        public byte is_new = 0;
        public byte is_close = 0;

        public PFriendItem()
        {
        }

        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            name = NetUtils.ReadString(msdata);
            gender = NetUtils.ReadUByte(msdata);
            friend_type = NetUtils.ReadUByte(msdata);
            score = NetUtils.ReadUInt(msdata);
            location = NetUtils.ReadString(msdata);
            fight_room = NetUtils.ReadString(msdata);
            is_online = NetUtils.ReadUByte(msdata);
            is_new = NetUtils.ReadUByte(msdata);
            is_close = NetUtils.ReadUByte(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteUByte(msdata, gender);
            NetUtils.WriteUByte(msdata, friend_type);
            NetUtils.WriteUInt(msdata, score);
            NetUtils.WriteString(msdata, location);
            NetUtils.WriteString(msdata, fight_room);
            NetUtils.WriteUByte(msdata, is_online);
            NetUtils.WriteUByte(msdata, is_new);
            NetUtils.WriteUByte(msdata, is_close);
        }

        public static List<PFriendItem> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PFriendItem> p = new List<PFriendItem>(count);
            for (int i = 0; i < count; ++i)
            {
                PFriendItem temp = new PFriendItem();
                temp.Read(msdata);
                p.Add(temp);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PFriendItem> p)
        {
            // Writing an empty list emits only the count 0, which ReadLoop turns back into an
            // empty list.
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PFriendItem temp in p)
                temp.Write(msdata);
        }
    }
}
