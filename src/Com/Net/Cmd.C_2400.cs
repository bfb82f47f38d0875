/*
 * Decodes the reply to creating a power team, message 2400: an unsigned result byte, then the new
 * team id.
 */
using System.IO;

///创建家族团-2400
namespace Com.Net
{
	public class CreatePowerTeamMsg_2400
	{
		#region 成员
		public byte sc_result = 0;
		public ulong sc_power_team_id = 0; //create成功赠送的团队ID
		#endregion

		public CreatePowerTeamMsg_2400()
		{
		}

		public CreatePowerTeamMsg_2400(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2400;
		}

		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadUByte(msdata);
			// Read unconditionally, whatever sc_result holds, since the layout is fixed.
			sc_power_team_id = NetUtils.ReadULong(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2400 :  " + "sc_result = " + sc_result + " sc_power_team_id = " + sc_power_team_id;
		}

	}
}
