/*
 * Represents one point on the field: a 32-bit id, type, color, signed coordinates and a display
 * mode. Read and Write keep the six fields in one fixed order, and the loop methods send a list as
 * a 16-bit count followed by each point.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
	public class PSnakePoint
	{
		/// <summary>
		/// id is an unsigned 32-bit value, wider than the 16-bit id in PSnake.
		/// </summary>
		public uint id = 0;
        /// <summary>
        /// 类型
        /// </summary>
		public byte type = 0;
        /// <summary>
        /// 颜色
        /// </summary>
		public byte color = 0;
        /// <summary>
        /// 坐标X
        /// </summary>
		public short x = 0;
        /// <summary>
        /// 坐标Y
        /// </summary>
		public short y = 0;
        /// <summary>
        /// 显示方式 0:表情闪现 1:糖果悬浮 2:糖果冲刺
        /// </summary>
		public byte show_type = 0;

		public PSnakePoint(){}

		/// <summary>
		/// show_type is read last. The code does not check it against the listed modes, so any byte
		/// value is stored as received.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			id = NetUtils.ReadUInt(msdata);
			type = NetUtils.ReadUByte(msdata);
			color = NetUtils.ReadUByte(msdata);
			x = NetUtils.ReadShort(msdata);
			y = NetUtils.ReadShort(msdata);
			show_type = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUInt(msdata,id);
			NetUtils.WriteUByte(msdata,type);
			NetUtils.WriteUByte(msdata,color);
			NetUtils.WriteShort(msdata,x);
			NetUtils.WriteShort(msdata,y);
			NetUtils.WriteUByte(msdata,show_type);
		}

		/// <summary>
		/// A count of 0 returns an empty list. Otherwise points are appended in wire order.
		/// </summary>
		public static List<PSnakePoint> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PSnakePoint>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PSnakePoint();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PSnakePoint> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
