/*
 * Message 2315 has no body: Read takes nothing from the stream, so the arrival of the code is the
 * whole message.
 */
using System.IO;

///倒计时结束-2315
namespace Com.Net
{
	public class CloseCountDownUIMsg_2315
	{
		#region 成员
		#endregion

		public CloseCountDownUIMsg_2315()
		{
		}

		public CloseCountDownUIMsg_2315(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2315;
		}

		public void Read(MemoryStream msdata)
		{
		}

		public override string ToString()
		{
			return "Cmd.C_2315 : ";
		}

	}
}
