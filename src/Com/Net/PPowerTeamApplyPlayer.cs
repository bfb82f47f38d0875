/*
 * Moves one five-field record, with a variable-length name between numeric fields, between a
 * MemoryStream and this object, and lists of such records behind a short count. Read consumes pid,
 * gender, name, score and apply_interval in exactly the order Write emits them.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PPowerTeamApplyPlayer
	{
		public UInt64 pid = 0;
		public byte gender = 0;
		public string name = "";
		public UInt32 score = 0;
		public UInt32 apply_interval = 0;

		public PPowerTeamApplyPlayer() {
		}

		public void Read(MemoryStream msdata) {
			pid = NetUtils.ReadULong(msdata);
			gender = NetUtils.ReadUByte(msdata);
			name = NetUtils.ReadString(msdata);
			score = NetUtils.ReadUInt(msdata);
			apply_interval = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteULong(msdata, pid);
			NetUtils.WriteUByte(msdata, gender);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUInt(msdata, score);
			NetUtils.WriteUInt(msdata, apply_interval);
		}

		public static List<PPowerTeamApplyPlayer> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<PPowerTeamApplyPlayer> ps = new List<PPowerTeamApplyPlayer>(num);
			for (int i = 0; i < num; i++) {
				PPowerTeamApplyPlayer p = new PPowerTeamApplyPlayer();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PPowerTeamApplyPlayer> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			// Records are written in list order, and ReadLoop rebuilds them in that same order.
			foreach (PPowerTeamApplyPlayer p in ps) p.Write(msdata);
		}

	}
}
