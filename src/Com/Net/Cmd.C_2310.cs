/*
 * Decodes war team details, message 2310: team id, leader id, then the member list, read in that
 * order.
 */
using System.Collections.Generic;
using System.IO;

///战队信息-2310
namespace Com.Net
{
	public class GuildWarTeamInformationMsg_2310
	{
		#region 成员
		public ulong team_id = 0;
		public ulong sc_leader = 0; //队长ID
		public List<PTeamerInformation> sc_teamer; //队员信息
		#endregion

		public GuildWarTeamInformationMsg_2310()
		{
		}

		public GuildWarTeamInformationMsg_2310(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2310;
		}

		public void Read(MemoryStream msdata)
		{
			team_id = NetUtils.ReadULong(msdata);
			sc_leader = NetUtils.ReadULong(msdata);
			// Two ulong ids precede the member list; ToString also prints the member Count, so
			// Read must run first.
			sc_teamer = PTeamerInformation.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2310 :  " + "team_id = " + team_id + " sc_leader = " + sc_leader + " sc_teamer.Count = " + sc_teamer.Count;
		}

	}
}
