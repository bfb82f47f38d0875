/*
 * Carries one team's standing (rank, id, name, member count and total length) and reads or writes
 * it at the stream's current position. The loop helpers frame a list with a 16-bit count, and the
 * field order in Read and Write must stay identical.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
	/// <summary>
	/// One team entry. Every field is a fixed-width value except team_name.
	/// </summary>
	public class PSnakeGroupRank
	{
        /// <summary>
        /// 排名
        /// </summary>
		public byte rank = 0;
        /// <summary>
        /// 队伍ID
        /// </summary>
		public byte team_id = 0;
        /// <summary>
        /// 队伍名字
        /// </summary>
		public string team_name = "";
        /// <summary>
        /// 队员数量
        /// </summary>
		public byte teamer_count = 0;
        /// <summary>
        /// 队伍总长度
        /// </summary>
		public uint team_length = 0;

        public PSnakeGroupRank(){}

		/// <summary>
		/// team_name is the only variable-length field and is read third, between team_id and
		/// teamer_count.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			rank = NetUtils.ReadUByte(msdata);
			team_id = NetUtils.ReadUByte(msdata);
			team_name = NetUtils.ReadString(msdata);
			teamer_count = NetUtils.ReadUByte(msdata);
			team_length = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUByte(msdata,rank);
			NetUtils.WriteUByte(msdata,team_id);
			NetUtils.WriteString(msdata,team_name);
			NetUtils.WriteUByte(msdata,teamer_count);
			NetUtils.WriteUInt(msdata,team_length);
		}

		/// <summary>
		/// A count of 0 yields an empty list. Otherwise teams are returned in wire order; the code
		/// does not re-sort them by rank.
		/// </summary>
		public static List<PSnakeGroupRank> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PSnakeGroupRank>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PSnakeGroupRank();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PSnakeGroupRank> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
