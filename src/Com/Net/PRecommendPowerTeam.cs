/*
 * Moves one seven-field record, two ids, three strings and two bytes, between a MemoryStream and
 * this object, and count-prefixed lists of such records. The strings are interleaved with numeric
 * fields, so Read must consume them in the order Write emits them or every later field shifts.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PRecommendPowerTeam
	{
		public UInt64 power_team_id = 0;
		public string team_name = "";
		public UInt64 leader_id = 0;
		public byte gender = 0;
		public string leader_name = "";
		public byte teamers_num = 0;
		public string team_password = "";

		public PRecommendPowerTeam() {
		}

		public void Read(MemoryStream msdata) {
			power_team_id = NetUtils.ReadULong(msdata);
			team_name = NetUtils.ReadString(msdata);
			leader_id = NetUtils.ReadULong(msdata);
			gender = NetUtils.ReadUByte(msdata);
			leader_name = NetUtils.ReadString(msdata);
			// teamers_num is one byte holding a number, not a count prefix; no entries follow it,
			// only team_password.
			teamers_num = NetUtils.ReadUByte(msdata);
			team_password = NetUtils.ReadString(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteULong(msdata, power_team_id);
			NetUtils.WriteString(msdata, team_name);
			NetUtils.WriteULong(msdata, leader_id);
			NetUtils.WriteUByte(msdata, gender);
			NetUtils.WriteString(msdata, leader_name);
			NetUtils.WriteUByte(msdata, teamers_num);
			NetUtils.WriteString(msdata, team_password);
		}

		public static List<PRecommendPowerTeam> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<PRecommendPowerTeam> ps = new List<PRecommendPowerTeam>(num);
			for (int i = 0; i < num; i++) {
				PRecommendPowerTeam p = new PRecommendPowerTeam();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PRecommendPowerTeam> ps) {
			// Records go out in list order right after the count.
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PRecommendPowerTeam p in ps) p.Write(msdata);
		}

	}
}
