/*
 * Decodes the reply to leaving a war team, message 2307, carrying one unsigned result byte.
 */
using System.IO;

///离开战队请求-2307
namespace Com.Net
{
	public class LeaveGuildWarTeamMsg_2307
	{
		#region 成员
		public byte sc_result = 0;
		#endregion

		public LeaveGuildWarTeamMsg_2307()
		{
		}

		public LeaveGuildWarTeamMsg_2307(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2307;
		}

		public void Read(MemoryStream msdata)
		{
			// The only read, so the body is exactly what ReadUByte consumes.
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2307 :  " + "sc_result = " + sc_result;
		}

	}
}
