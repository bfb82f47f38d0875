/*
 * Decodes message 2801 into two unsigned bytes, team_type and then sc_result, read in that order
 * by Read. Both stay 0 on an instance built with the parameterless constructor.
 */
using System.IO;

namespace Com.Net
 {
	public class CreateTeamMsg_2801
	{
		public byte team_type = 0;
		public byte sc_result = 0;

		public CreateTeamMsg_2801(){}

		public CreateTeamMsg_2801(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2801;
		}

		public void Read(MemoryStream msdata)
		{
			team_type = NetUtils.ReadUByte(msdata);
			sc_result = NetUtils.ReadUByte(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2801 : " + " team_type = " + team_type + " sc_result = " + sc_result;
		}
	}
}
