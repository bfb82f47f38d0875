/*
 * Copies one record of four integer fields between a MemoryStream and this object, and whole lists
 * of such records behind a leading count. Read and Write visit the fields in the same order, and
 * reordering either side shifts every later value.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class POneSnakeMoveInfo
	{
		public UInt16 snake_id = 0;
		public Int16 tar_x = 0;
		public Int16 tar_y = 0;
		public UInt16 tar_face = 0;

		public POneSnakeMoveInfo() {
		}

		public void Read(MemoryStream msdata) {
			snake_id = NetUtils.ReadUShort(msdata);
			tar_x = NetUtils.ReadShort(msdata);
			tar_y = NetUtils.ReadShort(msdata);
			tar_face = NetUtils.ReadUShort(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteUShort(msdata, snake_id);
			NetUtils.WriteShort(msdata, tar_x);
			NetUtils.WriteShort(msdata, tar_y);
			NetUtils.WriteUShort(msdata, tar_face);
		}

		public static List<POneSnakeMoveInfo> ReadLoop(MemoryStream msdata) {
			// A stored count of 3 yields three Read calls, each consuming the next record; a count
			// of 0 returns an empty list.
			int num = NetUtils.ReadShort(msdata);
			List<POneSnakeMoveInfo> ps = new List<POneSnakeMoveInfo>(num);
			for (int i = 0; i < num; i++) {
				POneSnakeMoveInfo p = new POneSnakeMoveInfo();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<POneSnakeMoveInfo> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (POneSnakeMoveInfo p in ps) p.Write(msdata);
		}

	}
}
