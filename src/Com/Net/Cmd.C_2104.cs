/*
 * Decodes the reply to reading a mail, message 2104, laid out like 2102 and 2103: role id, mail
 * id, unsigned result byte.
 */
using System.IO;

///读邮件-2104
namespace Com.Net
{
	public class ReadMailMsg_2104
	{
		#region 成员
		public ulong pid = 0; //角色id
		public ulong mail_id = 0; //邮件ID
		public byte sc_result = 0;
		#endregion

		public ReadMailMsg_2104()
		{
		}

		public ReadMailMsg_2104(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		/// <summary>
		/// Static, so the code is available without an instance.
		/// </summary>
		public static int GetCode()
		{
			return 2104;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			mail_id = NetUtils.ReadULong(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2104 :  " + "pid = " + pid + " mail_id = " + mail_id + " sc_result = " + sc_result;
		}

	}
}
