/*
 * Decodes message 2808: Read takes a ulong team_id and then an unsigned byte sc_result from the
 * stream, in that fixed order, and ToString prints both.
 */
using System.IO;

namespace Com.Net
 {
	public class ApplyJoinTeamMsg_2808
	{
		public ulong team_id = 0;
		public byte sc_result = 0;

		public ApplyJoinTeamMsg_2808(){}

		public ApplyJoinTeamMsg_2808(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2808;
		}

		public void Read(MemoryStream msdata)
		{
			team_id = NetUtils.ReadULong(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2808 : " + " team_id = " + team_id + " sc_result = " + sc_result;
		}
	}
}
