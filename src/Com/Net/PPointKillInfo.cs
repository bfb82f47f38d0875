/*
 * Moves a byte team_id and a UInt32 kill_num between a MemoryStream and this object, plus lists of
 * such pairs preceded by a short count, reading the fields in the order Write emits them.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PPointKillInfo
	{
		public byte team_id = 0;
		public UInt32 kill_num = 0;

		public PPointKillInfo() {
		}

		public void Read(MemoryStream msdata) {
			team_id = NetUtils.ReadUByte(msdata);
			kill_num = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteUByte(msdata, team_id);
			NetUtils.WriteUInt(msdata, kill_num);
		}

		public static List<PPointKillInfo> ReadLoop(MemoryStream msdata) {
			// A negative stored count makes the List constructor throw ArgumentOutOfRangeException
			// before any record is read.
			int num = NetUtils.ReadShort(msdata);
			List<PPointKillInfo> ps = new List<PPointKillInfo>(num);
			for (int i = 0; i < num; i++) {
				PPointKillInfo p = new PPointKillInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PPointKillInfo> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PPointKillInfo p in ps) p.Write(msdata);
		}

	}
}
