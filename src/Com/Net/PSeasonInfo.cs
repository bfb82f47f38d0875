/*
 * Moves one record of sc_season, sc_score and sc_rank between a MemoryStream and this object, and
 * lists of such records preceded by a short count. The three fields have three different integer
 * types, so each read call must keep the type its matching write uses.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PSeasonInfo
	{
		public UInt16 sc_season = 0;
		public UInt32 sc_score = 0;
		public byte sc_rank = 0;

		public PSeasonInfo() {
		}

		public void Read(MemoryStream msdata) {
			sc_season = NetUtils.ReadUShort(msdata);
			sc_score = NetUtils.ReadUInt(msdata);
			sc_rank = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteUShort(msdata, sc_season);
			NetUtils.WriteUInt(msdata, sc_score);
			NetUtils.WriteUByte(msdata, sc_rank);
		}

		public static List<PSeasonInfo> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<PSeasonInfo> ps = new List<PSeasonInfo>(num);
			for (int i = 0; i < num; i++) {
				PSeasonInfo p = new PSeasonInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PSeasonInfo> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PSeasonInfo p in ps) p.Write(msdata);
		}

	}
}
