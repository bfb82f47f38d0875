/*
 * Decodes the reply to joining or cancelling a join, message 2401: one unsigned result byte.
 */
using System.IO;

///加入／取消加入家族战-2401
namespace Com.Net
{
	public class JoinPowerTeamMsg_2401
	{
		#region 成员
		public byte sc_result = 0;
		#endregion

		public JoinPowerTeamMsg_2401()
		{
		}

		public JoinPowerTeamMsg_2401(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2401;
		}

		public void Read(MemoryStream msdata)
		{
			// The sole field; nothing follows it in this message.
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2401 :  " + "sc_result = " + sc_result;
		}

	}
}
