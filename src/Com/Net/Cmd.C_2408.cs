/*
 * Decodes a power team search result, message 2408: team id, name, leader id, gender byte, leader
 * name, member count and password, read in that order. Strings and fixed-size values alternate, so
 * each string read must consume exactly its own bytes for the next field to line up.
 */
using System.IO;

///查找家族战队返回-2408
namespace Com.Net
{
	public class FindPowerTeamMsg_2408
	{
		#region 成员
		public ulong power_team_id = 0; //战队ID
		public string sc_team_name = ""; //战队名称
		public ulong sc_leader_id = 0; //队长ID
		public byte sc_gender = 0; //战队性别
		public string sc_leader_name = "";
		public byte sc_teamers_num = 0;
		public string sc_team_password = "";
		#endregion

		public FindPowerTeamMsg_2408()
		{
		}

		public FindPowerTeamMsg_2408(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2408;
		}

		public void Read(MemoryStream msdata)
		{
			power_team_id = NetUtils.ReadULong(msdata);
			sc_team_name = NetUtils.ReadString(msdata);
			sc_leader_id = NetUtils.ReadULong(msdata);
			sc_gender = NetUtils.ReadUByte(msdata);
			sc_leader_name = NetUtils.ReadString(msdata);
			sc_teamers_num = NetUtils.ReadUByte(msdata);
			sc_team_password = NetUtils.ReadString(msdata);
		}

		public override string ToString()
		{
			// The password is shown as *** rather than its value.
			return "Cmd.C_2408 :  " + "power_team_id = " + power_team_id + " sc_team_name = " + sc_team_name + " sc_leader_id = " + sc_leader_id + " sc_gender = " + sc_gender + " sc_leader_name = " + sc_leader_name + " sc_teamers_num = " + sc_teamers_num + " sc_team_password = ***";
		}

	}
}
