/*
 * Moves a stamp id and its count to and from the stream as two unsigned 32-bit values in fixed
 * order. The loop helpers add a 16-bit count for lists.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
    /// <summary>
    /// 印章信息
    /// </summary>
	public class PStampInfo
	{
        /// <summary>
        /// 印章id
        /// </summary>
		public uint stamp_id = 0;
        /// <summary>
        /// 可兑换数量
        /// </summary>
		public uint stamp_cnt = 0;

        public PStampInfo(){}

		public void Read(MemoryStream msdata)
		{
			stamp_id = NetUtils.ReadUInt(msdata);
			stamp_cnt = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUInt(msdata,stamp_id);
			NetUtils.WriteUInt(msdata,stamp_cnt);
		}

		/// <summary>
		/// For a count of 2, this reads stamp_id, stamp_cnt, stamp_id, stamp_cnt in turn and
		/// returns two entries.
		/// </summary>
		public static List<PStampInfo> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PStampInfo>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PStampInfo();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PStampInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
