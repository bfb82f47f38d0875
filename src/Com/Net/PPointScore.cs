/*
 * Serializes a pair of bytes, team_id then score, to and from a MemoryStream, plus count-prefixed
 * lists of pairs; PPointInfo embeds these lists in its own records.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PPointScore
	{
		public byte team_id = 0;
		public byte score = 0;

		public PPointScore() {
		}

		public void Read(MemoryStream msdata) {
			team_id = NetUtils.ReadUByte(msdata);
			score = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteUByte(msdata, team_id);
			NetUtils.WriteUByte(msdata, score);
		}

		public static List<PPointScore> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<PPointScore> ps = new List<PPointScore>(num);
			for (int i = 0; i < num; i++) {
				PPointScore p = new PPointScore();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PPointScore> ps) {
			// Lists longer than 32767 entries do not survive the Int16 count cast.
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PPointScore p in ps) p.Write(msdata);
		}

	}
}
