/*
 * Decodes the mail box reply, message 2100: Read takes the role id and then a list of mail
 * summaries from the stream, in that order.
 */
using System.Collections.Generic;
using System.IO;

///显示邮件箱-2100
namespace Com.Net
{
	public class ShowMailBoxMsg_2100
	{
		#region 成员
		public ulong pid = 0; //角色id
		public List<PMailSimpleInfo> sc_mail_list; //邮件信息列表
		#endregion

		public ShowMailBoxMsg_2100()
		{
		}

		public ShowMailBoxMsg_2100(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2100;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_mail_list = PMailSimpleInfo.ReadLoop(msdata);
		}

		public override string ToString()
		{
			// Assumes Read has run: sc_mail_list is only set there, and taking Count of it fails
			// while it is null.
			return "Cmd.C_2100 :  " + "pid = " + pid + " sc_mail_list.Count = " + sc_mail_list.Count;
		}

	}
}
