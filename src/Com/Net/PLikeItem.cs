/*
 * Serializes one like entry (a player id, a name and a count) and lists of such entries prefixed
 * by a short count. Read and Write share the order pid, name, count, and the stream carries no
 * markers to recover from a mismatch.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PLikeItem {
		public ulong pid = 0;
		public string name = "";
		public uint count = 0;
		public PLikeItem() {}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			name = NetUtils.ReadString(msdata);
			// count is an unsigned 32-bit value and is read last.
			count = NetUtils.ReadUInt(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata, pid);
			NetUtils.WriteString(msdata, name);
			NetUtils.WriteUInt(msdata, count);
		}

		public static List<PLikeItem> ReadLoop(MemoryStream msdata)
		{
			int iLen = NetUtils.ReadShort(msdata);
			List<PLikeItem> list = new List<PLikeItem>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PLikeItem data = new PLikeItem();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PLikeItem> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PLikeItem v in p) v.Write(msdata);
		}
	}
}
