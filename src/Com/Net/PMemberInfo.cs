/*
 * Serializes a member display record of name color, garland id and member level, and lists of such
 * records.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PMemberInfo {
		public byte name_color = 0;
		public ushort member_garland = 0;
		public byte member_level = 0;
		public PMemberInfo() {}

		public void Read(MemoryStream msdata)
		{
			name_color = NetUtils.ReadUByte(msdata);
			// member_garland is an unsigned 16-bit value that sits between the two single-byte
			// fields, so Read and Write must keep that order.
			member_garland = NetUtils.ReadUShort(msdata);
			member_level = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUByte(msdata, name_color);
			NetUtils.WriteUShort(msdata, member_garland);
			NetUtils.WriteUByte(msdata, member_level);
		}

		public static List<PMemberInfo> ReadLoop(MemoryStream msdata)
		{
			// Each record follows the short count.
			int iLen = NetUtils.ReadShort(msdata);
			List<PMemberInfo> list = new List<PMemberInfo>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PMemberInfo data = new PMemberInfo();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PMemberInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PMemberInfo v in p) v.Write(msdata);
		}
	}
}
