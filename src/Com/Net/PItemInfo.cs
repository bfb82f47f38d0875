/*
 * Encodes pairs of item id and count, and lists of them. Both fields are unsigned 32-bit integers
 * that default to zero, and Read takes item_id before num, matching Write.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PItemInfo {
		public uint item_id;
		public uint num;
		public PItemInfo() {}

		public void Read(MemoryStream msdata)
		{
			item_id = NetUtils.ReadUInt(msdata);
			num = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUInt(msdata, item_id);
			NetUtils.WriteUInt(msdata, num);
		}

		public static List<PItemInfo> ReadLoop(MemoryStream msdata)
		{
			// Three items on the wire appear as the count 3 followed by three id and num pairs.
			int iLen = NetUtils.ReadShort(msdata);
			List<PItemInfo> list = new List<PItemInfo>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PItemInfo data = new PItemInfo();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PItemInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PItemInfo v in p) v.Write(msdata);
		}
	}
}
