/*
 * Decodes the new-message notice, message 2204: an unsigned type byte, then the unsigned count of
 * new messages.
 */
using System.IO;

///新留言请求-2204
namespace Com.Net
{
	public class NewMessagesNumMsg_2204
	{
		#region 成员
		public byte sc_new_type = 0; //新留言类型（0：好友，1：家族）
		public uint sc_num = 0; //新留言数
		#endregion

		public NewMessagesNumMsg_2204()
		{
		}

		public NewMessagesNumMsg_2204(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2204;
		}

		public void Read(MemoryStream msdata)
		{
			sc_new_type = NetUtils.ReadUByte(msdata);
			// The count is read after the type byte; reading them in the other order would
			// misalign both.
			sc_num = NetUtils.ReadUInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2204 :  " + "sc_new_type = " + sc_new_type + " sc_num = " + sc_num;
		}

	}
}
