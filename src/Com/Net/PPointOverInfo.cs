/*
 * Serializes a team_id byte followed by a count-prefixed list of PPointOverPlayer records, and
 * lists of these team records in turn, so the stream nests one count inside another. Read order
 * and Write order must match at both levels.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PPointOverInfo
	{
		public byte team_id = 0;
		public List<PPointOverPlayer> teamers = new List<PPointOverPlayer>();

		public PPointOverInfo() {
		}

		public void Read(MemoryStream msdata) {
			team_id = NetUtils.ReadUByte(msdata);
			teamers = PPointOverPlayer.ReadLoop(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteUByte(msdata, team_id);
			PPointOverPlayer.WriteLoop(msdata, teamers);
		}

		public static List<PPointOverInfo> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<PPointOverInfo> ps = new List<PPointOverInfo>(num);
			for (int i = 0; i < num; i++) {
				PPointOverInfo p = new PPointOverInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PPointOverInfo> ps) {
			// A null ps fails at ps.Count before anything is written.
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PPointOverInfo p in ps) p.Write(msdata);
		}

	}
}
