/*
 * Reads and writes one guild's row in a guild war ranking, and count-prefixed lists of rows. The
 * fields carry no tags, so Read and Write must keep rank, guild_id, guild_name, flag, war_score
 * and is_fail in that exact order.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PGuildWarGuildRank {
		public byte rank = 0;
		public ulong guild_id = 0;
		public string guild_name = "";
		public byte flag = 0;
		/// <summary>
		/// war_score is an unsigned 64-bit value, the widest numeric field in the record.
		/// </summary>
		public ulong war_score = 0;
		/// <summary>
		/// is_fail travels as a single unsigned byte, and the code puts no restriction on its
		/// value.
		/// </summary>
		public byte is_fail = 0;
		public PGuildWarGuildRank() {}

		public void Read(MemoryStream msdata)
		{
			rank = NetUtils.ReadUByte(msdata);
			guild_id = NetUtils.ReadULong(msdata);
			guild_name = NetUtils.ReadString(msdata);
			flag = NetUtils.ReadUByte(msdata);
			war_score = NetUtils.ReadULong(msdata);
			is_fail = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUByte(msdata, rank);
			NetUtils.WriteULong(msdata, guild_id);
			NetUtils.WriteString(msdata, guild_name);
			NetUtils.WriteUByte(msdata, flag);
			NetUtils.WriteULong(msdata, war_score);
			NetUtils.WriteUByte(msdata, is_fail);
		}

		public static List<PGuildWarGuildRank> ReadLoop(MemoryStream msdata)
		{
			int iLen = NetUtils.ReadShort(msdata);
			List<PGuildWarGuildRank> list = new List<PGuildWarGuildRank>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PGuildWarGuildRank data = new PGuildWarGuildRank();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PGuildWarGuildRank> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PGuildWarGuildRank v in p) v.Write(msdata);
		}
	}
}
