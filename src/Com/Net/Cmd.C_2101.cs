/*
 * Decodes the mail detail reply, message 2101: role id, mail id, then the detail block, read in
 * that order from one stream.
 */
using System.IO;

///显示发送的邮件详情-2101
namespace Com.Net
{
	public class ShowMailDetailMsg_2101
	{
		#region 成员
		public ulong pid = 0; //角色id
		public ulong mail_id = 0; //邮件ID
		public PMailDetail sc_mail_detail = new PMailDetail(); //邮件详情
		#endregion

		public ShowMailDetailMsg_2101()
		{
		}

		public ShowMailDetailMsg_2101(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2101;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			mail_id = NetUtils.ReadULong(msdata);
			// The detail object exists from construction and is filled in place, so a second Read
			// overwrites the same object.
			sc_mail_detail.Read(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2101 :  " + "pid = " + pid + " mail_id = " + mail_id;
		}

	}
}
