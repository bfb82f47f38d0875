/*
 * Moves one four-field record, power_team_id, team_name, team_score and team_length, between a
 * MemoryStream and this object, and whole lists of such records behind a leading short count. Read
 * and Write pair field for field, so a new field must be added at the same position in both.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PPowerTeamSimpleInfo
	{
		public UInt64 power_team_id = 0;
		public string team_name = "";
		public UInt32 team_score = 0;
		public UInt32 team_length = 0;

		public PPowerTeamSimpleInfo() {
		}

		public void Read(MemoryStream msdata) {
			power_team_id = NetUtils.ReadULong(msdata);
			team_name = NetUtils.ReadString(msdata);
			team_score = NetUtils.ReadUInt(msdata);
			team_length = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteULong(msdata, power_team_id);
			NetUtils.WriteString(msdata, team_name);
			NetUtils.WriteUInt(msdata, team_score);
			NetUtils.WriteUInt(msdata, team_length);
		}

		public static List<PPowerTeamSimpleInfo> ReadLoop(MemoryStream msdata) {
			// A negative stored count makes the List constructor throw before any record is read.
			int num = NetUtils.ReadShort(msdata);
			List<PPowerTeamSimpleInfo> ps = new List<PPowerTeamSimpleInfo>(num);
			for (int i = 0; i < num; i++) {
				PPowerTeamSimpleInfo p = new PPowerTeamSimpleInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PPowerTeamSimpleInfo> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PPowerTeamSimpleInfo p in ps) p.Write(msdata);
		}

	}
}
