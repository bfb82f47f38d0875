/*
 * Encodes a guild's result for one season (season number, cup count and rank) and lists of such
 * results. Read and Write share one field order that both ends of the stream rely on.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PGuildSeasonInfo {
		public ushort season = 0;
		public uint cup = 0; //奖杯
		public byte rank = 0;
		public PGuildSeasonInfo() {}

		public void Read(MemoryStream msdata)
		{
			season = NetUtils.ReadUShort(msdata);
			cup = NetUtils.ReadUInt(msdata);
			rank = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUShort(msdata, season);
			NetUtils.WriteUInt(msdata, cup);
			NetUtils.WriteUByte(msdata, rank);
		}

		public static List<PGuildSeasonInfo> ReadLoop(MemoryStream msdata)
		{
			// With a count of 3, three records are read back to back, each consuming season, cup
			// and then rank before the next begins.
			int iLen = NetUtils.ReadShort(msdata);
			List<PGuildSeasonInfo> list = new List<PGuildSeasonInfo>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PGuildSeasonInfo data = new PGuildSeasonInfo();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PGuildSeasonInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PGuildSeasonInfo v in p) v.Write(msdata);
		}
	}
}
