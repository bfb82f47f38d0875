/*
 * Serializes one record of three byte fields followed by a nested list of PPointScore entries, and
 * count-prefixed lists of such records. Each record carries its own inner count and scores, so
 * Read and Write hand that part to PPointScore.ReadLoop and WriteLoop.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PPointInfo
	{
		public byte point_id = 0;
		public byte occupt_team_id = 0;
		public byte occupt_flag = 0;
		public List<PPointScore> scores = new List<PPointScore>();

		public PPointInfo() {
		}

		public void Read(MemoryStream msdata) {
			point_id = NetUtils.ReadUByte(msdata);
			occupt_team_id = NetUtils.ReadUByte(msdata);
			occupt_flag = NetUtils.ReadUByte(msdata);
			// A fresh list replaces scores, so repeated Read calls never accumulate entries.
			scores = PPointScore.ReadLoop(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteUByte(msdata, point_id);
			NetUtils.WriteUByte(msdata, occupt_team_id);
			NetUtils.WriteUByte(msdata, occupt_flag);
			PPointScore.WriteLoop(msdata, scores);
		}

		public static List<PPointInfo> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<PPointInfo> ps = new List<PPointInfo>(num);
			for (int i = 0; i < num; i++) {
				PPointInfo p = new PPointInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PPointInfo> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PPointInfo p in ps) p.Write(msdata);
		}

	}
}
