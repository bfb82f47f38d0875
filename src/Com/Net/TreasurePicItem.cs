/*
 * Serializes a pair of a 64-bit item id and a 16-bit quantity, and lists of such pairs with a
 * 16-bit count in front.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
    /// <summary>
    /// 挖掘宝藏成功后，返回一个道具，用于服务端与客户端间的广播
    /// </summary>
	public class TreasurePicItem
	{
		public ulong item_id = 0;
		public ushort item_num = 0;

		public TreasurePicItem(){}

		/// <summary>
		/// item_num is an unsigned short, so one entry carries at most 65535 of an item.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			item_id = NetUtils.ReadULong(msdata);
			item_num = NetUtils.ReadUShort(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata,item_id);
			NetUtils.WriteUShort(msdata,item_num);
		}

		/// <summary>
		/// A count of 0 returns an empty list.
		/// </summary>
		public static List<TreasurePicItem> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<TreasurePicItem>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new TreasurePicItem();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<TreasurePicItem> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
