/*
 * Encodes a mail list entry with no body or attachments: id, timestamp, title, read state and an
 * attachment flag. It also handles count-prefixed lists of entries. Read and Write keep these five
 * fields in the same order.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PMailSimpleInfo {
		public ulong mail_id = 0;
		public uint timestamp = 0;
		public string title = "";
		public byte state = 0; //0----未读 1----已读
		public byte has_attach = 0; //是否有附件 0----无附件 1----有附件
		public PMailSimpleInfo() {}

		public void Read(MemoryStream msdata)
		{
			mail_id = NetUtils.ReadULong(msdata);
			timestamp = NetUtils.ReadUInt(msdata);
			title = NetUtils.ReadString(msdata);
			state = NetUtils.ReadUByte(msdata);
			// has_attach is a plain byte flag, and the code does not check it against any
			// attachment data.
			has_attach = NetUtils.ReadUByte(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata, mail_id);
			NetUtils.WriteUInt(msdata, timestamp);
			NetUtils.WriteString(msdata, title);
			NetUtils.WriteUByte(msdata, state);
			NetUtils.WriteUByte(msdata, has_attach);
		}

		public static List<PMailSimpleInfo> ReadLoop(MemoryStream msdata)
		{
			// A mailbox of two entries arrives as the count 2 followed by two five-field records.
			int iLen = NetUtils.ReadShort(msdata);
			List<PMailSimpleInfo> list = new List<PMailSimpleInfo>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PMailSimpleInfo data = new PMailSimpleInfo();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PMailSimpleInfo> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PMailSimpleInfo v in p) v.Write(msdata);
		}
	}
}
