/*
 * Decodes the reply to a leader dismissing a power team, message 2404: team id, then an unsigned
 * result byte.
 */
using System.IO;

///队长解散家族队伍-2404
namespace Com.Net
{
	public class DismissPowerTeamMsg_2404
	{
		#region 成员
		public ulong power_team_id = 0; //团队ID
		public byte sc_result = 0;
		#endregion

		public DismissPowerTeamMsg_2404()
		{
		}

		public DismissPowerTeamMsg_2404(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2404;
		}

		public void Read(MemoryStream msdata)
		{
			power_team_id = NetUtils.ReadULong(msdata);
			// The result follows the ulong team id; reading it first would misalign both.
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2404 :  " + "power_team_id = " + power_team_id + " sc_result = " + sc_result;
		}

	}
}
