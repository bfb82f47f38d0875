/*
 * Decodes message 1707 into a team id, an inviting player's id and a one-byte result, either
 * through the INetData constructor or by calling Read on an existing instance.
 */
using System.IO;


namespace Com.Net
{
	public class AnswerInviteRequestMsg_1707
	{
		public ulong team_id = 0;
		public ulong invite_pid = 0;
		public byte sc_result = 0;
		
		
		public AnswerInviteRequestMsg_1707()
		{
		}
		
		public AnswerInviteRequestMsg_1707(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1707;
		}
		
		/// <summary>
		/// Both ids come before the result byte, and this order must match the stream layout.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			team_id = NetUtils.ReadULong(msdata);
			invite_pid = NetUtils.ReadULong(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1707 :  team_id = " + team_id + " invite_pid = " + invite_pid + " sc_result = " + sc_result);
		}
	}
}
