/*
 * Decodes a power team's details, message 2412, with the same shape as 2310: team id, leader id,
 * member list.
 */
using System.Collections.Generic;
using System.IO;

///返回玩家家族团信息-2412
namespace Com.Net
{
	public class PowerTeamInformationMsg_2412
	{
		#region 成员
		public ulong team_id = 0;
		public ulong sc_leader = 0; //队长ID
		public List<PPowerTeamPlayer> sc_teamer; //队员信息
		#endregion

		public PowerTeamInformationMsg_2412()
		{
		}

		public PowerTeamInformationMsg_2412(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2412;
		}

		public void Read(MemoryStream msdata)
		{
			team_id = NetUtils.ReadULong(msdata);
			sc_leader = NetUtils.ReadULong(msdata);
			// The elements are PPowerTeamPlayer here, not PTeamerInformation as in 2310, so the
			// two lists are not interchangeable.
			sc_teamer = PPowerTeamPlayer.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2412 :  " + "team_id = " + team_id + " sc_leader = " + sc_leader + " sc_teamer.Count = " + sc_teamer.Count;
		}

	}
}
