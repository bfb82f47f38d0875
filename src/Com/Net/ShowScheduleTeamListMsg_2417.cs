/*
 * Decodes message 2417 into an unsigned byte compete_idx followed by a list of
 * PPowerTeamSimpleInfo entries. compete_idx is read first, although it is declared after the list
 * field.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
 {
	public class ShowScheduleTeamListMsg_2417
	{
		public List<PPowerTeamSimpleInfo> sc_list = null;
		public byte compete_idx = 0;

		public ShowScheduleTeamListMsg_2417(){}

		public ShowScheduleTeamListMsg_2417(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2417;
		}

		public void Read(MemoryStream msdata)
		{
			compete_idx = NetUtils.ReadUByte(msdata);
			sc_list = PPowerTeamSimpleInfo.ReadLoop(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2417 : " + " compete_idx = " + compete_idx + " sc_list.Count = " + sc_list.Count;
		}
	}
}
