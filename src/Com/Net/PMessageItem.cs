/*
 * Carries one message with its id, sender details, content, timestamp and new flag, and
 * count-prefixed lists of messages. Read and Write follow the same seven-field order, in which
 * sender_gender separates the two string fields.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PMessageItem {
		public ulong message_id = 0;
		public ulong sender_pid = 0;
		public string sender_name = "";
		public byte sender_gender = 0;
		public string content = "";
		public uint timestamp = 0;
		public byte is_new = 0; // 0已读，1未读
		public PMessageItem() {}

		public void Read(MemoryStream msdata)
		{
			message_id = NetUtils.ReadULong(msdata);
			sender_pid = NetUtils.ReadULong(msdata);
			sender_name = NetUtils.ReadString(msdata);
			sender_gender = NetUtils.ReadUByte(msdata);
			content = NetUtils.ReadString(msdata);
			// timestamp is an unsigned 32-bit value, and the code does not convert or check it.
			timestamp = NetUtils.ReadUInt(msdata);
			// is_new is read last, so a record ends right after this byte and the next record in a
			// list begins.
			is_new = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata, message_id);
			NetUtils.WriteULong(msdata, sender_pid);
			NetUtils.WriteString(msdata, sender_name);
			NetUtils.WriteUByte(msdata, sender_gender);
			NetUtils.WriteString(msdata, content);
			NetUtils.WriteUInt(msdata, timestamp);
			NetUtils.WriteUByte(msdata, is_new);
		}

		public static List<PMessageItem> ReadLoop(MemoryStream msdata)
		{
			int iLen = NetUtils.ReadShort(msdata);
			List<PMessageItem> list = new List<PMessageItem>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PMessageItem data = new PMessageItem();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PMessageItem> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PMessageItem v in p) v.Write(msdata);
		}
	}
}
