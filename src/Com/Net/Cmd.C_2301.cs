/*
 * Decodes the guild war panel, message 2301, reading fixed fields first and two team lists last.
 * The order is guild name, score, war count, phase, countdown, own team id, player role, then own
 * teams and other teams. Each value is read straight after the last, so a change to any field size
 * or order on the wire shifts all later reads.
 */
using System.Collections.Generic;
using System.IO;

///家族战显示-2301
namespace Com.Net
{
	public class ShowGuildWarInfoMsg_2301
	{
		#region 成员
		public string sc_self_guild_name = "";
		public ushort sc_self_guild_score = 0; //家族当前积分
		public byte sc_war_num = 0; //当前累积参战次数
		public byte sc_state = 0; //主阶段（1：报名  2：准备  3：战斗  4：结算）
		public ushort sc_count_down = 0; //下倒计时时间（秒，无意义则为0）
		public ulong sc_self_team_id = 0; //玩家战队ID
		public byte sc_player_state = 0; //队长：0：未创建战队非队长  1：未创建战队队长  2：已创建战队队长
		public List<PGuildWarTeamInfo> sc_self_team_list; //本家族战队
		public List<PGuildWarTeamInfo> sc_other_team_list; //其他战队
		#endregion

		public ShowGuildWarInfoMsg_2301()
		{
		}

		public ShowGuildWarInfoMsg_2301(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2301;
		}

		public void Read(MemoryStream msdata)
		{
			sc_self_guild_name = NetUtils.ReadString(msdata);
			sc_self_guild_score = NetUtils.ReadUShort(msdata);
			sc_war_num = NetUtils.ReadUByte(msdata);
			sc_state = NetUtils.ReadUByte(msdata);
			sc_count_down = NetUtils.ReadUShort(msdata);
			sc_self_team_id = NetUtils.ReadULong(msdata);
			sc_player_state = NetUtils.ReadUByte(msdata);
			sc_self_team_list = PGuildWarTeamInfo.ReadLoop(msdata);
			// Both lists use the same reader; the own guild's teams come first, so swapping these
			// two lines would swap the lists silently.
			sc_other_team_list = PGuildWarTeamInfo.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2301 :  " + "sc_self_guild_name = " + sc_self_guild_name + " sc_self_guild_score = " + sc_self_guild_score + " sc_war_num = " + sc_war_num + " sc_state = " + sc_state + " sc_count_down = " + sc_count_down + " sc_self_team_id = " + sc_self_team_id + " sc_player_state = " + sc_player_state + " sc_self_team_list.Count = " + sc_self_team_list.Count + " sc_other_team_list.Count = " + sc_other_team_list.Count;
		}

	}
}
