/*
 * Serializes one ranking record of ten fields to and from a MemoryStream, plus count-prefixed
 * lists of records; the fields mix unsigned bytes, signed bytes, strings, an int and an int list.
 * Two strings and ext_show_info vary in length, so each read must follow the previous one in the
 * exact order Write uses.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PRankingGuildItem
	{
		public UInt64 id = 0;
		public byte rank = 0;
		public string name = "";
		public byte flag = 0;
		public byte level = 0;
		public string first_leader_name = "";
		public Int32 sort_value = 0;
		public SByte up_flag = 0;
		public List<Int32> ext_show_info = new List<Int32>();
		public SByte change_rank = 0;

		public PRankingGuildItem() {
		}

		public void Read(MemoryStream msdata) {
			id = NetUtils.ReadULong(msdata);
			rank = NetUtils.ReadUByte(msdata);
			name = NetUtils.ReadString(msdata);
			flag = NetUtils.ReadUByte(msdata);
			level = NetUtils.ReadUByte(msdata);
			first_leader_name = NetUtils.ReadString(msdata);
			sort_value = NetUtils.ReadInt(msdata);
			// up_flag and change_rank are SByte, so they use ReadByte; the byte-returning
			// ReadUByte would not assign to them without a cast.
			up_flag = NetUtils.ReadByte(msdata);
			ext_show_info = NetUtils.ReadLoopInt(msdata);
			// change_rank comes after the variable-length ext_show_info, so its position depends
			// on how many ints that list held.
			change_rank = NetUtils.ReadByte(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteULong(msdata, id);
			NetUtils.WriteUByte(msdata, rank);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUByte(msdata, flag);
			NetUtils.WriteUByte(msdata, level);
			NetUtils.WriteString(msdata, first_leader_name);
			NetUtils.WriteInt(msdata, sort_value);
			NetUtils.WriteByte(msdata, up_flag);
			NetUtils.WriteLoopInt(msdata, ext_show_info);
			NetUtils.WriteByte(msdata, change_rank);
		}

		public static List<PRankingGuildItem> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<PRankingGuildItem> ps = new List<PRankingGuildItem>(num);
			for (int i = 0; i < num; i++) {
				PRankingGuildItem p = new PRankingGuildItem();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PRankingGuildItem> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PRankingGuildItem p in ps) p.Write(msdata);
		}

	}
}
