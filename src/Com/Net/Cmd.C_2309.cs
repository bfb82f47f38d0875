/*
 * Decodes the reply to a leader handling a member application, message 2309: one unsigned result
 * byte.
 */
using System.IO;

///队长处理成员申请-2309
namespace Com.Net
{
	public class HandleGuildWarTeamApplyMsg_2309
	{
		#region 成员
		public byte sc_result = 0;
		#endregion

		public HandleGuildWarTeamApplyMsg_2309()
		{
		}

		public HandleGuildWarTeamApplyMsg_2309(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2309;
		}

		public void Read(MemoryStream msdata)
		{
			// Unsigned, so values run from 0 to 255.
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2309 :  " + "sc_result = " + sc_result;
		}

	}
}
