/*
 * Decodes the reply to taking a mail's attachments, message 2102: role id, mail id and a one-byte
 * unsigned result, read in that order.
 */
using System.IO;

///领取附件请求-2102
namespace Com.Net
{
	public class GetMailAttachesMsg_2102
	{
		#region 成员
		public ulong pid = 0; //角色id
		public ulong mail_id = 0; //邮件ID
		public byte sc_result = 0;
		#endregion

		public GetMailAttachesMsg_2102()
		{
		}

		public GetMailAttachesMsg_2102(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2102;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			mail_id = NetUtils.ReadULong(msdata);
			// Unsigned here, so the result lies in 0 to 255.
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2102 :  " + "pid = " + pid + " mail_id = " + mail_id + " sc_result = " + sc_result;
		}

	}
}
