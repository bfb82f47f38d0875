/*
 * Decodes the guild war state notice, message 2300: an unsigned state byte, an unsigned short
 * countdown, then an unsigned flag byte, in that order.
 */
using System.IO;

///家族战状态-2300
namespace Com.Net
{
	public class GuildWarStateMsg_2300
	{
		#region 成员
		public byte sc_ui_state = 0; //场景状态（0：报名   1：准备  2：战斗  3：结果）
		public ushort sc_count_down = 0; //倒计时（单位：秒）
		public byte sc_request_flag = 0;
		#endregion

		public GuildWarStateMsg_2300()
		{
		}

		public GuildWarStateMsg_2300(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2300;
		}

		public void Read(MemoryStream msdata)
		{
			sc_ui_state = NetUtils.ReadUByte(msdata);
			// A ushort caps the countdown at 65535 seconds, about 18 hours.
			sc_count_down = NetUtils.ReadUShort(msdata);
			sc_request_flag = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2300 :  " + "sc_ui_state = " + sc_ui_state + " sc_count_down = " + sc_count_down + " sc_request_flag = " + sc_request_flag;
		}

	}
}
