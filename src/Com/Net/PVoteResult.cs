/*
 * Serializes a byte index and a 32-bit result, in that order. Lists are sent as a 16-bit count
 * followed by the pairs.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
    /// <summary>
    /// 投票结果
    /// </summary>
	public class PVoteResult
	{
        /// <summary>
        /// 投票
        /// </summary>
		public byte index = 0;
        /// <summary>
        /// 结果
        /// </summary>
		public uint result = 0;

        public PVoteResult(){}

		/// <summary>
		/// index is one byte, so it holds 0 to 255, and result is read right after it.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			index = NetUtils.ReadUByte(msdata);
			result = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUByte(msdata,index);
			NetUtils.WriteUInt(msdata,result);
		}

		/// <summary>
		/// For a count of 3, this returns three pairs in the order they were written.
		/// </summary>
		public static List<PVoteResult> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PVoteResult>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PVoteResult();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PVoteResult> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
