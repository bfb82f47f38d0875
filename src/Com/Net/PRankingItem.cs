/*
 * Serializes one ranking record of nine fields to and from a MemoryStream, plus count-prefixed
 * lists of records; the fields include two strings, an int, two signed bytes and an int list.
 * After rank its layout differs from PRankingGuildItem, so a stream written by one type is not
 * laid out for the other's Read.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PRankingItem
	{
		public UInt64 id = 0;
		public byte rank = 0;
		public string account = "";
		public byte gender = 0;
		public string location = "";
		public Int32 sort_value = 0;
		public SByte up_flag = 0;
		public List<Int32> ext_show_info = new List<Int32>();
		public SByte change_rank = 0;

		public PRankingItem() {
		}

		public void Read(MemoryStream msdata) {
			id = NetUtils.ReadULong(msdata);
			rank = NetUtils.ReadUByte(msdata);
			account = NetUtils.ReadString(msdata);
			gender = NetUtils.ReadUByte(msdata);
			location = NetUtils.ReadString(msdata);
			sort_value = NetUtils.ReadInt(msdata);
			// up_flag and change_rank are signed bytes and travel through ReadByte and WriteByte,
			// unlike gender and rank.
			up_flag = NetUtils.ReadByte(msdata);
			ext_show_info = NetUtils.ReadLoopInt(msdata);
			// This last byte follows the variable-length ext_show_info, so any earlier misread
			// shifts it.
			change_rank = NetUtils.ReadByte(msdata);
		}

		public void Write(MemoryStream msdata) {
			NetUtils.WriteULong(msdata, id);
			NetUtils.WriteUByte(msdata, rank);
			NetUtils.WriteString(msdata, account);
			NetUtils.WriteUByte(msdata, gender);
			NetUtils.WriteString(msdata, location);
			NetUtils.WriteInt(msdata, sort_value);
			NetUtils.WriteByte(msdata, up_flag);
			NetUtils.WriteLoopInt(msdata, ext_show_info);
			NetUtils.WriteByte(msdata, change_rank);
		}

		public static List<PRankingItem> ReadLoop(MemoryStream msdata) {
			int num = NetUtils.ReadShort(msdata);
			List<PRankingItem> ps = new List<PRankingItem>(num);
			for (int i = 0; i < num; i++) {
				PRankingItem p = new PRankingItem();
				p.Read(msdata);
				ps.Add(p);
			}
			return ps;
		}

		public static void WriteLoop(MemoryStream msdata, List<PRankingItem> ps) {
			NetUtils.WriteShort(msdata, (Int16)ps.Count);
			foreach (PRankingItem p in ps) p.Write(msdata);
		}

	}
}
