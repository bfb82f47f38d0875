/*
 * Carries a player's id, name, gender, location and score for transfer. It reads and writes them
 * in one positional order and frames lists with a 16-bit count.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
    /// <summary>
    /// 玩家信息
    /// </summary>
	public class PTrueFriendPlayer
	{
		public ulong id = 0;
		public string name = "";
		public byte gender = 0;
		public string location = "";
		public uint score = 0;

		public PTrueFriendPlayer(){}

		/// <summary>
		/// Two strings sit among the fixed fields, name after id and location after gender. Their
		/// order must match Write.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			id = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			gender = NetUtils.ReadUByte(msdata);
			location = NetUtils.ReadString(msdata);
			score = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata,id);
			NetUtils.WriteString(msdata,name);
			NetUtils.WriteUByte(msdata,gender);
			NetUtils.WriteString(msdata,location);
			NetUtils.WriteUInt(msdata,score);
		}

		/// <summary>
		/// A count of 0 yields an empty list.
		/// </summary>
		public static List<PTrueFriendPlayer> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PTrueFriendPlayer>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PTrueFriendPlayer();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PTrueFriendPlayer> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
