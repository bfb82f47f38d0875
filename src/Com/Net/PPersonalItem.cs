/*
 * Serializes one record that mixes integers, a string and an integer list to and from a
 * MemoryStream, plus count-prefixed lists of records. The string and ext_show_info vary in length,
 * so each field must be read right after the one before it, in the order Write emits them.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PPersonalItem
	{
		public UInt64 id = 0;
		public byte rank = 0;
		public string name = "";
		public byte gender = 0;
		public Int32 sort_value = 0;
		public List<Int32> ext_show_info = new List<Int32>();

		public PPersonalItem() {
		}

		public void Read(MemoryStream msdata) {
			id = NetUtils.ReadULong(msdata);
			rank = NetUtils.ReadUByte(msdata);
			name = NetUtils.ReadString(msdata);
			gender = NetUtils.ReadUByte(msdata);
			sort_value = NetUtils.ReadInt(msdata);
			// The list from ReadLoopInt replaces the one assigned at construction rather than
			// being appended to it.
			ext_show_info = NetUtils.ReadLoopInt(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteULong(msdata, id);
			NetUtils.WriteUByte(msdata, rank);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUByte(msdata, gender);
			NetUtils.WriteInt(msdata, sort_value);
			NetUtils.WriteLoopInt(msdata, ext_show_info);
		}

		public static List<PPersonalItem> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<PPersonalItem> ps = new List<PPersonalItem>(num);
			for (int i = 0; i < num; i++) {
				PPersonalItem p = new PPersonalItem();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PPersonalItem> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PPersonalItem p in ps) p.Write(msdata);
		}

	}
}
