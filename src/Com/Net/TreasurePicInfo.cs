/*
 * Serializes one node on a treasure map: five single-byte fields (index, map id, type, level,
 * state) followed by the remaining time in seconds as a 32-bit value. Read and Write use that
 * order, and the loop methods frame a list with a 16-bit count.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
    /// <summary>
    /// 宝藏图图上的节点信息
    /// </summary>
	public class TreasurePicInfo
	{
        /// <summary>
        /// 节点索引
        /// </summary>
		public byte pic_index = 0;
        /// <summary>
        /// 宝图Id
        /// </summary>
		public byte pic_id = 0;
        /// <summary>
        /// 类型
        /// </summary>
		public byte type = 0;
        /// <summary>
        /// 难度等级
        /// </summary>
		public byte level = 0;
        /// <summary>
        /// 状态0未挖掘1玩家正在挖掘2已挖掘
        /// </summary>
		public byte state = 0;
        /// <summary>
        /// 挖宝剩余时间，单位秒，大于0表示正在挖掘
        /// </summary>
		public uint remain_sec = 0;

        public TreasurePicInfo(){}

		/// <summary>
		/// The five leading fields are single bytes, so each ranges from 0 to 255. state and
		/// remain_sec are stored as received, and the code does not check that they agree.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			pic_index = NetUtils.ReadUByte(msdata);
			pic_id = NetUtils.ReadUByte(msdata);
			type = NetUtils.ReadUByte(msdata);
			level = NetUtils.ReadUByte(msdata);
			state = NetUtils.ReadUByte(msdata);
			remain_sec = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUByte(msdata,pic_index);
			NetUtils.WriteUByte(msdata,pic_id);
			NetUtils.WriteUByte(msdata,type);
			NetUtils.WriteUByte(msdata,level);
			NetUtils.WriteUByte(msdata,state);
			NetUtils.WriteUInt(msdata,remain_sec);
		}

		/// <summary>
		/// Nodes come back in wire order; the code does not sort them by pic_index.
		/// </summary>
		public static List<TreasurePicInfo> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<TreasurePicInfo>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new TreasurePicInfo();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<TreasurePicInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
