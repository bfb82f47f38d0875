/*
 * Serializes a guild's result at the end of a war: its score followed by a nested list of player
 * results. Read takes the score first, then hands the stream to PGuildWarOverPlayer's list reader,
 * so the player count and entries sit directly after the score.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PGuildWarOverGuild {
		public uint score = 0;
		public List<PGuildWarOverPlayer> players = new List<PGuildWarOverPlayer>();
		public PGuildWarOverGuild() {}

		public void Read(MemoryStream msdata)
		{
			score = NetUtils.ReadUInt(msdata);
			// Read replaces the players list with a newly built one rather than adding to the
			// existing list.
			players = PGuildWarOverPlayer.ReadLoop(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUInt(msdata, score);
			PGuildWarOverPlayer.WriteLoop(msdata, players );
		}

		public static List<PGuildWarOverGuild> ReadLoop(MemoryStream msdata)
		{
			int iLen = NetUtils.ReadShort(msdata);
			List<PGuildWarOverGuild> list = new List<PGuildWarOverGuild>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PGuildWarOverGuild data = new PGuildWarOverGuild();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PGuildWarOverGuild> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PGuildWarOverGuild v in p) v.Write(msdata);
		}
	}
}
