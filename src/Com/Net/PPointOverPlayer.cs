/*
 * Moves one player record of seven fields, including a variable-length name, between a
 * MemoryStream and this object, and count-prefixed lists of such records. PPointOverInfo reads and
 * writes these lists inside its own records, so any change to this field order also changes the
 * layout of every PPointOverInfo stream.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PPointOverPlayer
	{
		public UInt64 pid = 0;
		public string name = "";
		public byte kill_num = 0;
		public byte dead_num = 0;
		public UInt32 length = 0;
		public UInt16 score = 0;
		public byte mvp = 0;

		public PPointOverPlayer() {
		}

		public void Read(MemoryStream msdata) {
			pid = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			kill_num = NetUtils.ReadUByte(msdata);
			dead_num = NetUtils.ReadUByte(msdata);
			length = NetUtils.ReadUInt(msdata);
			score = NetUtils.ReadUShort(msdata);
			mvp = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteULong(msdata, pid);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUByte(msdata, kill_num);
			NetUtils.WriteUByte(msdata, dead_num);
			NetUtils.WriteUInt(msdata, length);
			NetUtils.WriteUShort(msdata, score);
			NetUtils.WriteUByte(msdata, mvp);
		}

		public static List<PPointOverPlayer> ReadLoop(MemoryStream msdata) {
			// For a count of 2, two records are read back to back, each starting where the
			// previous record's mvp byte ended.
			int num = NetUtils.ReadShort(msdata);
			List<PPointOverPlayer> ps = new List<PPointOverPlayer>(num);
			for (int i = 0; i < num; i++) {
				PPointOverPlayer p = new PPointOverPlayer();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PPointOverPlayer> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PPointOverPlayer p in ps) p.Write(msdata);
		}

	}
}
