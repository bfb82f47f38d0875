/*
 * Decodes the team password reply, message 2405: the password string, then an unsigned result
 * byte.
 */
using System.IO;

///战队密码-2405
namespace Com.Net
{
	public class ChangeTeamPasswordMsg_2405
	{
		#region 成员
		public string team_password = "";
		public byte sc_result = 0;
		#endregion

		public ChangeTeamPasswordMsg_2405()
		{
		}

		public ChangeTeamPasswordMsg_2405(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2405;
		}

		public void Read(MemoryStream msdata)
		{
			team_password = NetUtils.ReadString(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			// Prints *** in place of the password, so logged output does not show it.
			return "Cmd.C_2405 :  " + "team_password = ***" + " sc_result = " + sc_result;
		}

	}
}
