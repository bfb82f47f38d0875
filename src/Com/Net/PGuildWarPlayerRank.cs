/*
 * Carries one player's row in a guild war player ranking, and lists of rows prefixed by a short
 * count. Each row holds the player's rank, id and name, then the guild id and name, then position
 * and win_count. Read must consume them in the same order Write emits them.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PGuildWarPlayerRank {
		public byte rank = 0;
		public ulong pid = 0;
		public string name = "";
		public ulong guild_id = 0;
		public string guild_name = "";
		public byte position = 0;
		/// <summary>
		/// win_count is an unsigned byte, limited to 0 through 255.
		/// </summary>
		public byte win_count = 0;
		public PGuildWarPlayerRank() {}

		public void Read(MemoryStream msdata)
		{
			rank = NetUtils.ReadUByte(msdata);
			pid = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			guild_id = NetUtils.ReadULong(msdata);
			guild_name = NetUtils.ReadString(msdata);
			position = NetUtils.ReadUByte(msdata);
			win_count = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUByte(msdata, rank);
			NetUtils.WriteULong(msdata, pid);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteULong(msdata, guild_id);
			NetUtils.WriteString(msdata, guild_name);
			NetUtils.WriteUByte(msdata, position);
			NetUtils.WriteUByte(msdata, win_count);
		}

		public static List<PGuildWarPlayerRank> ReadLoop(MemoryStream msdata)
		{
			// A count of zero yields an empty list and leaves the stream position just past the
			// count.
			int iLen = NetUtils.ReadShort(msdata);
			List<PGuildWarPlayerRank> list = new List<PGuildWarPlayerRank>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PGuildWarPlayerRank data = new PGuildWarPlayerRank();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PGuildWarPlayerRank> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PGuildWarPlayerRank v in p) v.Write(msdata);
		}
	}
}
