/*
 * Decodes the reply to applying for, or cancelling an application to, a war team, message 2306:
 * team id, then an unsigned result byte.
 */
using System.IO;

///申请加入／取消申请的战队-2306
namespace Com.Net
{
	public class ApplyGuildWarTeamMsg_2306
	{
		#region 成员
		public ulong team_id = 0; //战队ID
		public byte sc_result = 0;
		#endregion

		public ApplyGuildWarTeamMsg_2306()
		{
		}

		public ApplyGuildWarTeamMsg_2306(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2306;
		}

		public void Read(MemoryStream msdata)
		{
			team_id = NetUtils.ReadULong(msdata);
			// Read after the ulong team id.
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2306 :  " + "team_id = " + team_id + " sc_result = " + sc_result;
		}

	}
}
