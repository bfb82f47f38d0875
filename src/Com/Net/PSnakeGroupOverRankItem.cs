/*
 * Serializes one row of a team result table: rank, team, player id and name, length, kill and
 * candy counts, location, head URL, mvp and flower count. Read and Write use the same positional
 * order, and the loop methods put a 16-bit count in front of a list. Both ends must agree on field
 * order and types.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
	public class PSnakeGroupOverRankItem
	{
		public byte rank = 0;
		public byte team_id = 0;
		public ulong pid = 0;
		public string name = "";
		public uint lenght = 0;
		public byte kill_num = 0;
		public byte candy_num = 0;
		public string location = "";
		public string head_url = "";
		public byte mvp = 0;
		public byte flower_num = 0;

		public PSnakeGroupOverRankItem(){}

		/// <summary>
		/// name, location and head_url are read in between fixed-width fields. Changing any field's
		/// type or place shifts everything after it, such as kill_num, mvp and flower_num.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			rank = NetUtils.ReadUByte(msdata);
			team_id = NetUtils.ReadUByte(msdata);
			pid = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			lenght = NetUtils.ReadUInt(msdata);
			kill_num = NetUtils.ReadUByte(msdata);
			candy_num = NetUtils.ReadUByte(msdata);
			location = NetUtils.ReadString(msdata);
			head_url = NetUtils.ReadString(msdata);
			mvp = NetUtils.ReadUByte(msdata);
			flower_num = NetUtils.ReadUByte(msdata);
		}

		/// <summary>
		/// Writes fields in the same order Read consumes them. kill_num, candy_num, mvp and
		/// flower_num are single bytes, so each holds 0 to 255.
		/// </summary>
		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUByte(msdata,rank);
			NetUtils.WriteUByte(msdata,team_id);
			NetUtils.WriteULong(msdata,pid);
			NetUtils.WriteString(msdata,name);
			NetUtils.WriteUInt(msdata,lenght);
			NetUtils.WriteUByte(msdata,kill_num);
			NetUtils.WriteUByte(msdata,candy_num);
			NetUtils.WriteString(msdata,location);
			NetUtils.WriteString(msdata,head_url);
			NetUtils.WriteUByte(msdata,mvp);
			NetUtils.WriteUByte(msdata,flower_num);
		}

		/// <summary>
		/// Entries come back in the order they were written. For example, a count of 3 yields items
		/// at indexes 0, 1 and 2 matching the sender's list.
		/// </summary>
		public static List<PSnakeGroupOverRankItem> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PSnakeGroupOverRankItem>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PSnakeGroupOverRankItem();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PSnakeGroupOverRankItem> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
