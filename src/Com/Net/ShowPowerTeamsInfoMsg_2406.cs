/*
 * Decodes message 2406, the longest layout here: a ulong id and an unsigned byte, four strings, a
 * list of PPowerTeamPlayer entries, then an unsigned integer and an unsigned byte. Read takes them
 * strictly in this order, which matches the field declarations.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class ShowPowerTeamsInfoMsg_2406
	{
		public ulong power_team_id = 0;
		public byte sc_is_leader = 0;
		public string sc_team_name = "";
		public string sc_leader_name = "";
		public string sc_declaration = "";
		public string sc_team_password = "";
		public List<PPowerTeamPlayer> sc_player_list = null;
		public uint sc_start_tick = 0;
		public byte sc_cur_war_num = 0;

		public ShowPowerTeamsInfoMsg_2406(){}

		public ShowPowerTeamsInfoMsg_2406(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2406;
		}

		public void Read(MemoryStream msdata)
		{
			power_team_id = NetUtils.ReadULong(msdata);
			sc_is_leader = NetUtils.ReadUByte(msdata);
			// The four strings are read one after another with NetUtils.ReadString, so each call
			// starts where the previous string ended.
			sc_team_name = NetUtils.ReadString(msdata);
			sc_leader_name = NetUtils.ReadString(msdata);
			sc_declaration = NetUtils.ReadString(msdata);
			sc_team_password = NetUtils.ReadString(msdata);
			// ReadLoop must consume the whole list here, because sc_start_tick and sc_cur_war_num
			// follow it in the stream.
			sc_player_list = PPowerTeamPlayer.ReadLoop(msdata);
			sc_start_tick = NetUtils.ReadUInt(msdata);
			sc_cur_war_num = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2406 : " + " power_team_id = " + power_team_id + " sc_is_leader = " + sc_is_leader + " sc_team_name = " + sc_team_name + " sc_leader_name = " + sc_leader_name + " sc_declaration = " + sc_declaration + " sc_team_password = " + sc_team_password + " sc_player_list.Count = " + sc_player_list.Count + " sc_start_tick = " + sc_start_tick + " sc_cur_war_num = " + sc_cur_war_num;
		}
	}
}
