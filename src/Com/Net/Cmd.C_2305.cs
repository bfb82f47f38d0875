/*
 * Decodes the reply to a leader dissolving a war team, message 2305: one unsigned result byte.
 */
using System.IO;

///队长解散战队-2305
namespace Com.Net
{
	public class DissolveGuildWarTeamMsg_2305
	{
		#region 成员
		public byte sc_result = 0;
		#endregion

		public DissolveGuildWarTeamMsg_2305()
		{
		}

		public DissolveGuildWarTeamMsg_2305(INetData data)
		{
			this.Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2305;
		}

		public void Read(MemoryStream msdata)
		{
			// The same single-byte layout as 2303 and 2307.
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2305 :  " + "sc_result = " + sc_result;
		}

	}
}
