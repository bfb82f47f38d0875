/*
 * Describes one player row in a solo result table. Its twelve fields are rank, 64-bit player id,
 * name, length, a robot flag, kill and candy counts, location, head URL, mvp and flowers. Read and
 * Write walk the fields in the same order, and ReadLoop and WriteLoop frame a list with a 16-bit
 * count. Unlike PSnakeGroupOverRankItem it has no team_id but adds robot and kill_cany, so the two
 * layouts cannot be swapped even though many field names match.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
	public class PSnakeOverRank
	{
        /// <summary>
        /// 排名
        /// </summary>
		public byte rank = 0;
        /// <summary>
        /// 玩家ID
        /// </summary>
		public ulong pid = 0;
        /// <summary>
        /// 玩家名字
        /// </summary>
		public string name = "";
        /// <summary>
        /// 长度
        /// </summary>
		public uint lenght = 0;
        /// <summary>
        /// 队员标志：0人；1机器人
        /// </summary>
		public byte robot = 0;
        /// <summary>
        /// 击杀数
        /// </summary>
		public byte kill_num = 0;
        /// <summary>
        /// 玩家吃糖数
        /// </summary>
		public byte candy_num = 0;
        /// <summary>
        /// 通过击杀获得的糖果数
        /// </summary>
		public byte kill_cany = 0;
        /// <summary>
        /// 位置
        /// </summary>
		public string location = "";
        /// <summary>
        /// 头像URL
        /// </summary>
		public string head_url = "";
        /// <summary>
        /// MVP
        /// </summary>
		public byte mvp = 0;
        /// <summary>
        /// 收到鲜花数量
        /// </summary>
		public byte flower_num = 0;

        public PSnakeOverRank(){}

		/// <summary>
		/// robot and kill_cany sit between lenght and location, so a reader that skips either one
		/// misreads every later field. kill_num, candy_num and kill_cany are single bytes, so each
		/// count holds 0 to 255.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			rank = NetUtils.ReadUByte(msdata);
			pid = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			lenght = NetUtils.ReadUInt(msdata);
			robot = NetUtils.ReadUByte(msdata);
			kill_num = NetUtils.ReadUByte(msdata);
			candy_num = NetUtils.ReadUByte(msdata);
			kill_cany = NetUtils.ReadUByte(msdata);
			location = NetUtils.ReadString(msdata);
			head_url = NetUtils.ReadString(msdata);
			mvp = NetUtils.ReadUByte(msdata);
			flower_num = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUByte(msdata,rank);
			NetUtils.WriteULong(msdata,pid);
			NetUtils.WriteString(msdata,name);
			NetUtils.WriteUInt(msdata,lenght);
			NetUtils.WriteUByte(msdata,robot);
			NetUtils.WriteUByte(msdata,kill_num);
			NetUtils.WriteUByte(msdata,candy_num);
			NetUtils.WriteUByte(msdata,kill_cany);
			NetUtils.WriteString(msdata,location);
			NetUtils.WriteString(msdata,head_url);
			NetUtils.WriteUByte(msdata,mvp);
			NetUtils.WriteUByte(msdata,flower_num);
		}

		/// <summary>
		/// Reads the count, then each row. Rows keep the sender's order, and the code does not
		/// re-sort them by rank.
		/// </summary>
		public static List<PSnakeOverRank> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PSnakeOverRank>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PSnakeOverRank();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PSnakeOverRank> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
