/*
 * Decodes message 1706 into a team id followed by a PTeamerInformation that reads its own fields
 * from the same stream.
 */
using System.IO;


namespace Com.Net
{
	public class ReceiveInviteMsg_1706
	{
		public ulong sc_team_id = 0;
		/// <summary>
		/// Allocated at construction so that Read can fill it in place.
		/// </summary>
		public PTeamerInformation sc_invite_info = new PTeamerInformation();
		
		
		public ReceiveInviteMsg_1706()
		{
		}
		
		public ReceiveInviteMsg_1706(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1706;
		}
		
		public void Read(MemoryStream msdata)
		{
			sc_team_id = NetUtils.ReadULong(msdata);
			sc_invite_info.Read(msdata);
		}
		
		/// <summary>
		/// Prints only the team id, not the invite details.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Cmd.C_1706 :  sc_team_id = " + sc_team_id);
		}
	}
}
