/*
 * Carries a full mail (id, timestamp, title, content, string arguments, read state and
 * attachments) and lists of mails. Read and Write handle the scalar fields themselves. They hand
 * the two lists to NetUtils' string list helpers and to PAttachItem's list methods, so the
 * attachment layout is whatever those methods define.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{

	public class PMailDetail {
		public ulong mail_id = 0;
		public uint timestamp = 0;
		public string title = "";
		public string content = "";
		public List<string> args = new List<string>();//邮件参数
		public byte state = 0;//0----未读 1----已读
		public List<PAttachItem> attach_items = new List<PAttachItem>();//附件
		public PMailDetail() {}

		public void Read(MemoryStream msdata)
		{
			mail_id = NetUtils.ReadULong(msdata);
			timestamp = NetUtils.ReadUInt(msdata);
			title = NetUtils.ReadString(msdata);
			content = NetUtils.ReadString(msdata);
			// args is replaced with the list the helper returns, so any entries it already held
			// are dropped.
			args = NetUtils.ReadLoopString(msdata);
			state = NetUtils.ReadUByte(msdata);
			// Attachments are the last field, so a mail's bytes end where PAttachItem's list ends.
			attach_items = PAttachItem.ReadLoop(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteULong(msdata, mail_id);
			NetUtils.WriteUInt(msdata, timestamp);
			NetUtils.WriteString(msdata, title);
			NetUtils.WriteString(msdata, content);
			NetUtils.WriteLoopString(msdata, args);
			NetUtils.WriteUByte(msdata, state);
			PAttachItem.WriteLoop(msdata, attach_items );
		}

		public static List<PMailDetail> ReadLoop(MemoryStream msdata)
		{
			int iLen = NetUtils.ReadShort(msdata);
			List<PMailDetail> list = new List<PMailDetail>(iLen);
			for (int i = 0; i < iLen; i++)
			{
				PMailDetail data = new PMailDetail();
				data.Read(msdata);
				list.Add(data);
			}
			return list;
		}

		public static void WriteLoop(MemoryStream msdata,List<PMailDetail> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
			foreach (PMailDetail v in p) v.Write(msdata);
		}
	}
}
