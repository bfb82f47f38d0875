/*
 * Decodes the reply to deleting one message, message 2202, which carries only a signed result
 * byte.
 */
using System.IO;

///删除单条留言请求-2202
namespace Com.Net
{
	public class DeleteOneMessageMsg_2202
	{
		#region 成员
		public sbyte sc_result = 0;
		#endregion

		public DeleteOneMessageMsg_2202()
		{
		}

		public DeleteOneMessageMsg_2202(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2202;
		}

		public void Read(MemoryStream msdata)
		{
			// The whole body is this one byte; nothing else is read.
			sc_result = NetUtils.ReadByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2202 :  " + "sc_result = " + sc_result;
		}

	}
}
