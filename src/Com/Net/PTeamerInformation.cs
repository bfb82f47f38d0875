/*
 * Serializes one team member's details: id, gender, name, score and elo_score. The first four
 * fields share PTeamApplyPlayer's order and types. The extra trailing elo_score means a list of
 * one type cannot be read as a list of the other.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
    /// <summary>
    /// 队员信息
    /// </summary>
	public class PTeamerInformation
	{
		public ulong pid = 0;
        /// <summary>
        /// 玩家性别
        /// </summary>
		public byte gender = 0;
        /// <summary>
        /// 玩家名称
        /// </summary>
		public string name = "";
        /// <summary>
        /// 历史最高分数
        /// </summary>
		public uint score = 0;
        /// <summary>
        /// 队伍仇敌值
        /// </summary>
		public uint elo_score = 0;

		public PTeamerInformation(){}

		/// <summary>
		/// elo_score is the last field. If the writer leaves it out, the next record in a list
		/// starts at the wrong place.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			gender = NetUtils.ReadUByte(msdata);
			name = NetUtils.ReadString(msdata);
			score = NetUtils.ReadUInt(msdata);
			elo_score = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata,pid);
			NetUtils.WriteUByte(msdata,gender);
			NetUtils.WriteString(msdata,name);
			NetUtils.WriteUInt(msdata,score);
			NetUtils.WriteUInt(msdata,elo_score);
		}

		/// <summary>
		/// Each member is read fully before the next begins, so list order equals wire order.
		/// </summary>
		public static List<PTeamerInformation> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PTeamerInformation>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PTeamerInformation();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PTeamerInformation> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
