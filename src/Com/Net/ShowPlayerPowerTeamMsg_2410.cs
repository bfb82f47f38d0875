/*
 * Decodes message 2410 into six fields, read in a fixed order: ulong pid, unsigned byte
 * sc_ui_state, ulong sc_power_team_id, unsigned byte sc_is_admin, unsigned short sc_count_down and
 * unsigned integer sc_latest_start_tick.
 */
using System.IO;

namespace Com.Net
 {
	public class ShowPlayerPowerTeamMsg_2410
	{
		public ulong pid = 0;
		public byte sc_ui_state = 0;
		public ulong sc_power_team_id = 0;
		public byte sc_is_admin = 0;
		public ushort sc_count_down = 0;
		public uint sc_latest_start_tick = 0;

		public ShowPlayerPowerTeamMsg_2410(){}

		public ShowPlayerPowerTeamMsg_2410(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2410;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_ui_state = NetUtils.ReadUByte(msdata);
			sc_power_team_id = NetUtils.ReadULong(msdata);
			sc_is_admin = NetUtils.ReadUByte(msdata);
			// sc_count_down is an unsigned short, so it holds 0 to 65535, a narrower range than
			// the uint tick read right after it.
			sc_count_down = NetUtils.ReadUShort(msdata);
			sc_latest_start_tick = NetUtils.ReadUInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2410 : " + " pid = " + pid + " sc_ui_state = " + sc_ui_state + " sc_power_team_id = " + sc_power_team_id + " sc_is_admin = " + sc_is_admin + " sc_count_down = " + sc_count_down + " sc_latest_start_tick = " + sc_latest_start_tick;
		}
	}
}
