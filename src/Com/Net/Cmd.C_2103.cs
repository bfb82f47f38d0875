/*
 * Decodes the reply to deleting one mail, message 2103, with the same layout as 2102: role id,
 * mail id, unsigned result byte.
 */
using System.IO;

///删除一封邮件请求-2103
namespace Com.Net
{
	public class DelMailMsg_2103
	{
		#region 成员
		public ulong pid = 0; //角色id
		public ulong mail_id = 0; //邮件ID
		public byte sc_result = 0;
		#endregion

		public DelMailMsg_2103()
		{
		}

		public DelMailMsg_2103(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2103;
		}

		public void Read(MemoryStream msdata)
		{
			// The field order must match the wire layout; swapping the two id reads would still
			// parse but mix the ids up.
			pid = NetUtils.ReadULong(msdata);
			mail_id = NetUtils.ReadULong(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2103 :  " + "pid = " + pid + " mail_id = " + mail_id + " sc_result = " + sc_result;
		}

	}
}
