/*
 * Decodes message 2403 into a ulong pid and then an unsigned byte sc_result. Read must take the
 * ulong first, because any other order would misread both fields.
 */
using System.IO;

namespace Com.Net
 {
	public class RemovePowerTeamMemberMsg_2403
	{
		public ulong pid = 0;
		public byte sc_result = 0;

		public RemovePowerTeamMemberMsg_2403(){}

		public RemovePowerTeamMemberMsg_2403(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2403;
		}

		public void Read(MemoryStream msdata)
		{
			pid = NetUtils.ReadULong(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2403 : " + " pid = " + pid + " sc_result = " + sc_result;
		}
	}
}
