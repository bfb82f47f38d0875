/*
 * Stores a single body point as two signed 16-bit coordinates and serializes it as node_x then
 * node_y. PSnake reads and writes its nodes list through ReadLoop and WriteLoop here, so a snake's
 * body on the wire is a count followed by coordinate pairs.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
    /// <summary>
    /// 玩家蛇身
    /// </summary>
	public class PSnakeNode
	{
        /// <summary>
        /// 节点坐标X
        /// </summary>
		public short node_x = 0;
        /// <summary>
        /// 节点坐标Y
        /// </summary>
		public short node_y = 0;

        public PSnakeNode(){}

		public void Read(MemoryStream msdata)
		{
			node_x = NetUtils.ReadShort(msdata);
			node_y = NetUtils.ReadShort(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteShort(msdata,node_x);
			NetUtils.WriteShort(msdata,node_y);
		}

		/// <summary>
		/// For a count of 2 followed by (5,-3) and (6,-3), this returns two nodes in that order.
		/// Coordinates are signed shorts, so negative positions can be held.
		/// </summary>
		public static List<PSnakeNode> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PSnakeNode>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PSnakeNode();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PSnakeNode> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
