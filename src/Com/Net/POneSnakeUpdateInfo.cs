/*
 * Moves one record of snake_id, len and real_len between a MemoryStream and this object, plus
 * count-prefixed lists of such records. The three reads in Read must stay in the same order as the
 * three writes in Write.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class POneSnakeUpdateInfo
	{
		public UInt16 snake_id = 0;
		public UInt32 len = 0;
		public UInt16 real_len = 0;

		public POneSnakeUpdateInfo() {
		}

		public void Read(MemoryStream msdata) {
			snake_id = NetUtils.ReadUShort(msdata);
			len = NetUtils.ReadUInt(msdata);
			real_len = NetUtils.ReadUShort(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteUShort(msdata, snake_id);
			NetUtils.WriteUInt(msdata, len);
			NetUtils.WriteUShort(msdata, real_len);
		}

		public static List<POneSnakeUpdateInfo> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<POneSnakeUpdateInfo> ps = new List<POneSnakeUpdateInfo>(num);
			for (int i = 0; i < num; i++) {
				POneSnakeUpdateInfo p = new POneSnakeUpdateInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<POneSnakeUpdateInfo> ps) {
			// The cast to Int16 keeps the count intact only for lists of up to 32767 entries.
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (POneSnakeUpdateInfo p in ps) p.Write(msdata);
		}

	}
}
