/*
 * Serializes one player record holding three strings and several numeric fields to and from a
 * MemoryStream, plus count-prefixed lists of records. The strings sit between numeric fields, so
 * every read after name depends on the string reads consuming exactly what WriteString produced.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PPrivatePlayerInfo
	{
		public UInt64 pid = 0;
		public string name = "";
		public byte gender = 0;
		public string signature = "";
		public string location = "";
		public byte red_point = 0;
		public byte auto_play = 0;

		public PPrivatePlayerInfo() {
		}

		public void Read(MemoryStream msdata) {
			pid = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			gender = NetUtils.ReadUByte(msdata);
			// signature and location follow gender back to back; swapping them here without also
			// swapping them in Write exchanges their values silently.
			signature = NetUtils.ReadString(msdata);
			location = NetUtils.ReadString(msdata);
			red_point = NetUtils.ReadUByte(msdata);
			auto_play = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteULong(msdata, pid);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUByte(msdata, gender);
			NetUtils.WriteString(msdata, signature);
			NetUtils.WriteString(msdata, location);
			NetUtils.WriteUByte(msdata, red_point);
			NetUtils.WriteUByte(msdata, auto_play);
		}

		public static List<PPrivatePlayerInfo> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<PPrivatePlayerInfo> ps = new List<PPrivatePlayerInfo>(num);
			for (int i = 0; i < num; i++) {
				PPrivatePlayerInfo p = new PPrivatePlayerInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PPrivatePlayerInfo> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PPrivatePlayerInfo p in ps) p.Write(msdata);
		}

	}
}
