/*
 * Serializes one record of id, pid, name and remain_time to and from a MemoryStream, plus
 * count-prefixed lists of records. The first field is a UInt32 and the second a UInt64, so
 * swapping their read calls would misread both.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PRedPacketInfo
	{
		public UInt32 id = 0;
		public UInt64 pid = 0;
		public string name = "";
		public UInt32 remain_time = 0;

		public PRedPacketInfo() {
		}

		public void Read(MemoryStream msdata) {
			id = NetUtils.ReadUInt(msdata);
			pid = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			remain_time = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteUInt(msdata, id);
			NetUtils.WriteULong(msdata, pid);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUInt(msdata, remain_time);
		}

		public static List<PRedPacketInfo> ReadLoop(MemoryStream msdata) {
			// A count of 0 returns an empty list; a negative count throws from the List
			// constructor.
			int num = NetUtils.ReadShort(msdata);
			List<PRedPacketInfo> ps = new List<PRedPacketInfo>(num);
			for (int i = 0; i < num; i++) {
				PRedPacketInfo p = new PRedPacketInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PRedPacketInfo> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PRedPacketInfo p in ps) p.Write(msdata);
		}

	}
}
