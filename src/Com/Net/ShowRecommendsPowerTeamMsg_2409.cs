/*
 * Decodes message 2409: an unsigned integer sc_latest_start_tick and an unsigned byte
 * sc_all_team_num come first, then a list of PRecommendPowerTeam entries. sc_all_team_num is its
 * own field, and nothing here compares it with sc_list.Count.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class ShowRecommendsPowerTeamMsg_2409
	{
		public List<PRecommendPowerTeam> sc_list = null;
		public uint sc_latest_start_tick = 0;
		public byte sc_all_team_num = 0;

		public ShowRecommendsPowerTeamMsg_2409(){}

		public ShowRecommendsPowerTeamMsg_2409(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2409;
		}

		public void Read(MemoryStream msdata)
		{
			sc_latest_start_tick = NetUtils.ReadUInt(msdata);
			sc_all_team_num = NetUtils.ReadUByte(msdata);
			sc_list = PRecommendPowerTeam.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2409 : " + " sc_latest_start_tick = " + sc_latest_start_tick + " sc_all_team_num = " + sc_all_team_num + " sc_list.Count = " + sc_list.Count;
		}
	}
}
