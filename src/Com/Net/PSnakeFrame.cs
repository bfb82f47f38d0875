/*
 * Carries a compact per-snake update: id, target position, face, speed, state, current hp and two
 * length values. Unlike PSnake it holds no node coordinates. Read and Write handle the nine fields
 * in one fixed order, and the loop pair puts a 16-bit count ahead of a list. The order must match
 * on both ends because nothing in the stream labels a field.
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
	public class PSnakeFrame
	{
        /// <summary>
        /// 玩家ID
        /// </summary>
		public ushort snake_id = 0;
        /// <summary>
        /// 目标位置X
        /// </summary>
		public short tar_x = 0;
        /// <summary>
        /// 目标位置Y
        /// </summary>
		public short tar_y = 0;
        /// <summary>
        /// 表情
        /// </summary>
		public ushort tar_face = 0;
        /// <summary>
        /// 速度
        /// </summary>
		public ushort speed = 0;
        /// <summary>
        /// 状态
        /// </summary>
		public byte state = 0;
        /// <summary>
        /// 当前血量
        /// </summary>
		public int cur_hp = 0;
        /// <summary>
        /// 节点数
        /// </summary>
		public ushort node_len = 0;
        /// <summary>
        /// 长度
        /// </summary>
		public uint statis_len = 0;

        public PSnakeFrame(){}

		/// <summary>
		/// Fields are read positionally from the current stream offset, so the order here must
		/// match Write exactly.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			snake_id = NetUtils.ReadUShort(msdata);
			tar_x = NetUtils.ReadShort(msdata);
			tar_y = NetUtils.ReadShort(msdata);
			tar_face = NetUtils.ReadUShort(msdata);
			speed = NetUtils.ReadUShort(msdata);
			state = NetUtils.ReadUByte(msdata);
			cur_hp = NetUtils.ReadInt(msdata);
			node_len = NetUtils.ReadUShort(msdata);
			statis_len = NetUtils.ReadUInt(msdata);
		}

		/// <summary>
		/// Writes the same nine fields in Read's order. cur_hp uses the signed int writer to pair
		/// with ReadInt on the reading side.
		/// </summary>
		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUShort(msdata,snake_id);
			NetUtils.WriteShort(msdata,tar_x);
			NetUtils.WriteShort(msdata,tar_y);
			NetUtils.WriteUShort(msdata,tar_face);
			NetUtils.WriteUShort(msdata,speed);
			NetUtils.WriteUByte(msdata,state);
			NetUtils.WriteInt(msdata,cur_hp);
			NetUtils.WriteUShort(msdata,node_len);
			NetUtils.WriteUInt(msdata,statis_len);
		}

		/// <summary>
		/// A prefix of 0 returns an empty list. Otherwise each frame is read in sequence, so frames
		/// come back in the order WriteLoop wrote them.
		/// </summary>
		public static List<PSnakeFrame> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PSnakeFrame>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PSnakeFrame();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		/// <summary>
		/// The count goes first so the reader can size its loop.
		/// </summary>
		public static void WriteLoop(MemoryStream msdata, List<PSnakeFrame> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
