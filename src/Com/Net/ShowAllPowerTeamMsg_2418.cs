/*
 * Decodes message 2418: two unsigned shorts, first_num and end_num, come first, then a list of
 * PRecommendPowerTeam entries. The list is read after both numbers, and message 2409 uses the same
 * entry type after its own header fields.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class ShowAllPowerTeamMsg_2418
	{
		public List<PRecommendPowerTeam> sc_list = null;
		public ushort first_num = 0;
		public ushort end_num = 0;

		public ShowAllPowerTeamMsg_2418(){}

		public ShowAllPowerTeamMsg_2418(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2418;
		}

		public void Read(MemoryStream msdata)
		{
			first_num = NetUtils.ReadUShort(msdata);
			end_num = NetUtils.ReadUShort(msdata);
			sc_list = PRecommendPowerTeam.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2418 : " + " first_num = " + first_num + " end_num = " + end_num + " sc_list.Count = " + sc_list.Count;
		}
	}
}
