/*
 * Moves a pair of bytes, notice_type then flag, between a MemoryStream and this object, and lists
 * of such pairs behind a leading short count.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PRedPointInfo
	{
		public byte notice_type = 0;
		public byte flag = 0;

		public PRedPointInfo() {
		}

		public void Read(MemoryStream msdata) {
			notice_type = NetUtils.ReadUByte(msdata);
			flag = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteUByte(msdata, notice_type);
			NetUtils.WriteUByte(msdata, flag);
		}

		public static List<PRedPointInfo> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<PRedPointInfo> ps = new List<PRedPointInfo>(num);
			for (int i = 0; i < num; i++) {
				PRedPointInfo p = new PRedPointInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PRedPointInfo> ps) {
			// The Int16 cast keeps the count correct only for lists of up to 32767 pairs.
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PRedPointInfo p in ps) p.Write(msdata);
		}

	}
}
