/*
 * Serializes a head-border entry, made of its id plus a one-byte state, and lists of such entries.
 * The two fields have no initializers and so start at zero. A fresh instance therefore reports
 * border 0 with state 0, the newly owned value.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PHeadBorderInfo {
		public uint head_border;
		public byte state; //0: 头像框是新拥有的, 1:头像框已经有过
		public PHeadBorderInfo() {}

		public void Read(MemoryStream msdata)
		{
			head_border = NetUtils.ReadUInt(msdata);
			state = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUInt(msdata, head_border);
			NetUtils.WriteUByte(msdata, state);
		}

		/// <summary>
		/// Entries follow the short count in order.
		/// </summary>
		public static List<PHeadBorderInfo> ReadLoop(MemoryStream msdata)
		{
			int iLen = NetUtils.ReadShort(msdata);
			List<PHeadBorderInfo> list = new List<PHeadBorderInfo>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PHeadBorderInfo data = new PHeadBorderInfo();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PHeadBorderInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PHeadBorderInfo v in p) v.Write(msdata);
		}
	}
}
