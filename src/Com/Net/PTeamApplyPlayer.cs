/*
 * Serializes one applicant entry: a 64-bit player id, a gender byte, name and score. Read and
 * Write use that same order, and ReadLoop and WriteLoop put a 16-bit count before the entries.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
    /// <summary>
    /// 队伍申请人
    /// </summary>
	public class PTeamApplyPlayer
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

		public PTeamApplyPlayer(){}

		/// <summary>
		/// This layout matches the first four fields of PTeamerInformation, which adds elo_score at
		/// the end.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			gender = NetUtils.ReadUByte(msdata);
			name = NetUtils.ReadString(msdata);
			score = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata,pid);
			NetUtils.WriteUByte(msdata,gender);
			NetUtils.WriteString(msdata,name);
			NetUtils.WriteUInt(msdata,score);
		}

		/// <summary>
		/// A zero count returns an empty list without reading any entries.
		/// </summary>
		public static List<PTeamApplyPlayer> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PTeamApplyPlayer>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PTeamApplyPlayer();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PTeamApplyPlayer> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
