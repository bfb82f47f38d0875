/*
 * Message 2205 has no fields: Read takes nothing from the stream, so the code alone carries the
 * request.
 */
using System.IO;

///请求清除新留言-2205
namespace Com.Net
{
	public class PlayerRequestClearNewMessagesMsg_2205
	{
		#region 成员
		#endregion

		public PlayerRequestClearNewMessagesMsg_2205()
		{
		}

		public PlayerRequestClearNewMessagesMsg_2205(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2205;
		}

		public void Read(MemoryStream msdata)
		{
		}

		public override string ToString()
		{
			// Nothing to print beyond the code.
			return "Cmd.C_2205 : ";
		}

	}
}
