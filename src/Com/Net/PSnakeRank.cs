/*
 * Serializes a compact ranking row of rank, name and length. The loop pair sends a list as a
 * 16-bit count and then each row in order.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
	public class PSnakeRank
	{
        /// <summary>
        /// 排名
        /// </summary>
		public byte rank = 0;
        /// <summary>
        /// 玩家名字
        /// </summary>
		public string name = "";
        /// <summary>
        /// 长度
        /// </summary>
		public uint lenght = 0;

        public PSnakeRank(){}

		/// <summary>
		/// name sits between the two fixed-width fields, so where lenght starts depends on how the
		/// string was written.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			rank = NetUtils.ReadUByte(msdata);
			name = NetUtils.ReadString(msdata);
			lenght = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUByte(msdata,rank);
			NetUtils.WriteString(msdata,name);
			NetUtils.WriteUInt(msdata,lenght);
		}

		/// <summary>
		/// Returns rows in received order. A zero count gives an empty list.
		/// </summary>
		public static List<PSnakeRank> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PSnakeRank>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PSnakeRank();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PSnakeRank> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
