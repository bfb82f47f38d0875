/*
 * Decodes message 1708 into a team id followed by a one-byte result.
 */
using System.IO;


namespace Com.Net
{
	public class ApplyJoinTeamMsg_1708
	{
		public ulong team_id = 0;
		public byte sc_result = 0;
		
		
		public ApplyJoinTeamMsg_1708()
		{
		}
		
		public ApplyJoinTeamMsg_1708(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1708;
		}
		
		/// <summary>
		/// The team id comes first; reading the result byte first would misalign both fields.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			team_id = NetUtils.ReadULong(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1708 :  team_id = " + team_id + " sc_result = " + sc_result);
		}
	}
}
